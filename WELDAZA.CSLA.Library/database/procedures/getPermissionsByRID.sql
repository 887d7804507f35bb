-- getPermissionsByRID: the rows whose RID is given, with their counts and parent columns.
SELECT * FROM vPermissions WHERE RID = @RID ORDER BY PID;
