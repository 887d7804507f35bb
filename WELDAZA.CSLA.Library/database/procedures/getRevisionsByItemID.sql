-- getRevisionsByItemID: the rows whose ItemID is given, with their counts and parent columns.
SELECT * FROM vRevisions WHERE ItemID = @ItemID ORDER BY RevisionID;
