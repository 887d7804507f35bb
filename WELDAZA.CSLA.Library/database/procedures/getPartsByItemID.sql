-- getPartsByItemID: the rows whose ItemID is given, with their counts and parent columns.
SELECT * FROM vParts WHERE ItemID = @ItemID ORDER BY ContentID, FromType;
