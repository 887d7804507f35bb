-- getRoUsage: one RoUsage row by its key, with its counts and parent columns.
SELECT * FROM vRoUsages WHERE ROUsageID = @ROUsageID;
