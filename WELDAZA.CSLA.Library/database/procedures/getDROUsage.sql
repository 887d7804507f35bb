-- getDROUsage: one DROUsage row by its key, with its counts and parent columns.
SELECT * FROM vDROUsages WHERE DROUsageID = @DROUsageID;
