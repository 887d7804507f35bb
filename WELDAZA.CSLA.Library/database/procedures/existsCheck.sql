-- existsCheck: the number of Check rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Checks WHERE CheckID = @CheckID;
