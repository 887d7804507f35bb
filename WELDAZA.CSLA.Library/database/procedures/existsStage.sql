-- existsStage: the number of Stage rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Stages WHERE StageID = @StageID;
