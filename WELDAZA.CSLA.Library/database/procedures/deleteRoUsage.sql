-- deleteRoUsage: deletes one RoUsage row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM RoUsages WHERE ROUsageID = @ROUsageID;
