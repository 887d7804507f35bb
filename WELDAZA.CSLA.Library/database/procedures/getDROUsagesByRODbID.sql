-- getDROUsagesByRODbID: the rows whose RODbID is given, with their counts and parent columns.
SELECT * FROM vDROUsages WHERE RODbID = @RODbID ORDER BY DROUsageID;
