-- getStage: the stage, then its checks and its versions (three result sets).
SELECT * FROM vStages WHERE StageID = @StageID;
SELECT * FROM vChecks WHERE StageID = @StageID ORDER BY CheckID;
SELECT * FROM vVersions WHERE StageID = @StageID ORDER BY VersionID;
