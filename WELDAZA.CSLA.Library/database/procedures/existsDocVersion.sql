-- existsDocVersion: the number of DocVersion rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM DocVersions WHERE VersionID = @VersionID;
