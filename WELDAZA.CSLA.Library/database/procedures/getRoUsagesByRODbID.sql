-- getRoUsagesByRODbID: the rows whose RODbID is given, with their counts and parent columns.
SELECT * FROM vRoUsages WHERE RODbID = @RODbID ORDER BY ROUsageID;
