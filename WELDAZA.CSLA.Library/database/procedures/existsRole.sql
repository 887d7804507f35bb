-- existsRole: the number of Role rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Roles WHERE RID = @RID;
