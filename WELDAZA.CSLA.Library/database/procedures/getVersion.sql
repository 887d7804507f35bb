-- getVersion: one Version row by its key, with its counts and parent columns.
SELECT * FROM vVersions WHERE VersionID = @VersionID;
