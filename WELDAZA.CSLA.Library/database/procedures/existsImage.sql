-- existsImage: the number of Image rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Images WHERE ContentID = @ContentID;
