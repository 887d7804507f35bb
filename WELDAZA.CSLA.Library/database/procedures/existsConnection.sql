-- existsConnection: the number of Connection rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Connections WHERE DBID = @DBID;
