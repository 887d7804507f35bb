-- getDROUsagesByDocID: the rows whose DocID is given, with their counts and parent columns.
SELECT * FROM vDROUsages WHERE DocID = @DocID ORDER BY DROUsageID;
