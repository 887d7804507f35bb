-- updateImage: updates one Image row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Images SET
  ImageType = @ImageType,
  FileName = @FileName,
  Data = @Data,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE ContentID = @ContentID AND LastChanged = @LastChanged;
SELECT raiserror('The Image was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Images WHERE ContentID = @ContentID;
