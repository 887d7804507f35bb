-- getVersionsByRevisionID: the rows whose RevisionID is given, with their counts and parent columns.
SELECT * FROM vVersions WHERE RevisionID = @RevisionID ORDER BY VersionID;
