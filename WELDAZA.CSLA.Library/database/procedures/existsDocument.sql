-- existsDocument: the number of Document rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Documents WHERE DocID = @DocID;
