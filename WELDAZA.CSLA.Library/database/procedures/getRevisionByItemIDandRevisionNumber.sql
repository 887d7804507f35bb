-- getRevisionByItemIDandRevisionNumber: the latest revision of this number for a procedure, its checks and its versions.
SELECT * FROM vRevisions WHERE ItemID = @ItemID AND RevisionNumber = @RevisionNumber ORDER BY RevisionID DESC LIMIT 1;
SELECT * FROM vChecks WHERE RevisionID = (SELECT MAX(RevisionID) FROM Revisions WHERE ItemID = @ItemID AND RevisionNumber = @RevisionNumber) ORDER BY CheckID;
SELECT * FROM vVersions WHERE RevisionID = (SELECT MAX(RevisionID) FROM Revisions WHERE ItemID = @ItemID AND RevisionNumber = @RevisionNumber) ORDER BY VersionID;
