-- existsZContent: the number of ZContent rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM ZContents WHERE ContentID = @ContentID;
