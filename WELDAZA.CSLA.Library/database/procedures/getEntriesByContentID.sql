-- getEntriesByContentID: the rows whose ContentID is given, with their counts and parent columns.
SELECT * FROM vEntries WHERE ContentID = @ContentID ORDER BY ContentID;
