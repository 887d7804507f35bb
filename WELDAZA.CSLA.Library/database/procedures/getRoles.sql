-- getRoles: every Roles row, with its counts and parent columns.
SELECT * FROM vRoles ORDER BY RID;
