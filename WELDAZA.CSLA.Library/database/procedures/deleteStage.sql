-- deleteStage: deletes one Stage row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Stages WHERE StageID = @StageID;
