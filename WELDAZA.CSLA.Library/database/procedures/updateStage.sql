-- updateStage: updates one Stage row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Stages SET
  Name = @Name,
  Description = @Description,
  IsApproved = @IsApproved,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE StageID = @StageID AND LastChanged = @LastChanged;
SELECT raiserror('The Stage was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Stages WHERE StageID = @StageID;
