-- updateFigure: updates one Figure row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Figures SET
  ROFstID = @ROFstID,
  ImageID = @ImageID,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE FigureID = @FigureID AND LastChanged = @LastChanged;
SELECT raiserror('The Figure was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Figures WHERE FigureID = @FigureID;
