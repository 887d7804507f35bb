-- updateGrid: updates one Grid row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Grids SET
  Data = @Data,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE ContentID = @ContentID AND LastChanged = @LastChanged;
SELECT raiserror('The Grid was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Grids WHERE ContentID = @ContentID;
