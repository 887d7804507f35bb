-- getPermission: one Permission row by its key, with its counts and parent columns.
SELECT * FROM vPermissions WHERE PID = @PID;
