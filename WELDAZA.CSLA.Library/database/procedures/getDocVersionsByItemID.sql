-- getDocVersionsByItemID: the rows whose ItemID is given, with their counts and parent columns.
SELECT * FROM vDocVersions WHERE ItemID = @ItemID ORDER BY VersionID;
