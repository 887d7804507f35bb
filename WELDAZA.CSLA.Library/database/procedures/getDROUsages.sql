-- getDROUsages: every DROUsages row, with its counts and parent columns.
SELECT * FROM vDROUsages ORDER BY DROUsageID;
