-- getEntriesByDocID: the rows whose DocID is given, with their counts and parent columns.
SELECT * FROM vEntries WHERE DocID = @DocID ORDER BY ContentID;
