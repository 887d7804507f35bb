-- getRoUsagesByContentID: the rows whose ContentID is given, with their counts and parent columns.
SELECT * FROM vRoUsages WHERE ContentID = @ContentID ORDER BY ROUsageID;
