-- getVersionsByStageID: the rows whose StageID is given, with their counts and parent columns.
SELECT * FROM vVersions WHERE StageID = @StageID ORDER BY VersionID;
