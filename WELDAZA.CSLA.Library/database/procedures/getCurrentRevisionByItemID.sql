-- getCurrentRevisionByItemID: the latest revision of a procedure.
SELECT * FROM vRevisions WHERE ItemID = @ItemID ORDER BY RevisionID DESC LIMIT 1;
