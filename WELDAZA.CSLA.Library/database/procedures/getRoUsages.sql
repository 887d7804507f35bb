-- getRoUsages: every RoUsages row, with its counts and parent columns.
SELECT * FROM vRoUsages ORDER BY ROUsageID;
