-- deleteDROUsage: deletes one DROUsage row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM DROUsages WHERE DROUsageID = @DROUsageID;
