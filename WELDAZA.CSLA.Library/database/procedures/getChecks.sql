-- getChecks: every Checks row, with its counts and parent columns.
SELECT * FROM vChecks ORDER BY CheckID;
