-- updateContent: updates one Content row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Contents SET
  Number = @Number,
  Text = @Text,
  Type = @Type,
  FormatID = @FormatID,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE ContentID = @ContentID AND LastChanged = @LastChanged;
SELECT raiserror('The Content was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Contents WHERE ContentID = @ContentID;
