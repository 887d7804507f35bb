-- existsROImage: the number of ROImage rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM ROImages WHERE ImageID = @ImageID;
