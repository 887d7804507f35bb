-- getRole: the role, then its assignments and its permissions (three result sets).
SELECT * FROM vRoles WHERE RID = @RID;
SELECT * FROM vAssignments WHERE RID = @RID ORDER BY AID;
SELECT * FROM vPermissions WHERE RID = @RID ORDER BY PID;
