-- getChecksByRevisionID: the rows whose RevisionID is given, with their counts and parent columns.
SELECT * FROM vChecks WHERE RevisionID = @RevisionID ORDER BY CheckID;
