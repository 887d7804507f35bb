-- updateDetail: updates one Detail row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Details SET
  ContentID = @ContentID,
  ItemType = @ItemType,
  Text = @Text,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE DetailID = @DetailID AND LastChanged = @LastChanged;
SELECT raiserror('The Detail was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Details WHERE DetailID = @DetailID;
