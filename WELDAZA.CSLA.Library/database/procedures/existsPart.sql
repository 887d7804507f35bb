-- existsPart: the number of Part rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Parts WHERE ContentID = @ContentID AND FromType = @FromType;
