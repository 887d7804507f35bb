-- getPermissions: every Permissions row, with its counts and parent columns.
SELECT * FROM vPermissions ORDER BY PID;
