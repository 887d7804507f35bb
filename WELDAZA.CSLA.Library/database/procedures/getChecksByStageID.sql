-- getChecksByStageID: the rows whose StageID is given, with their counts and parent columns.
SELECT * FROM vChecks WHERE StageID = @StageID ORDER BY CheckID;
