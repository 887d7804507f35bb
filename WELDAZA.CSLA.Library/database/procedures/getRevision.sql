-- getRevision: the revision, then its checks and its versions (three result sets).
SELECT * FROM vRevisions WHERE RevisionID = @RevisionID;
SELECT * FROM vChecks WHERE RevisionID = @RevisionID ORDER BY CheckID;
SELECT * FROM vVersions WHERE RevisionID = @RevisionID ORDER BY VersionID;
