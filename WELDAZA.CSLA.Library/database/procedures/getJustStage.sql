-- getJustStage: the stage alone, without its checks and versions.
SELECT * FROM vStages WHERE StageID = @StageID;
