-- existsDetail: the number of Detail rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Details WHERE DetailID = @DetailID;
