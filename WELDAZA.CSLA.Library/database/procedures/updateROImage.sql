-- updateROImage: updates one ROImage row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE ROImages SET
  RODbID = @RODbID,
  FileName = @FileName,
  Content = @Content,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE ImageID = @ImageID AND LastChanged = @LastChanged;
SELECT raiserror('The ROImage was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM ROImages WHERE ImageID = @ImageID;
