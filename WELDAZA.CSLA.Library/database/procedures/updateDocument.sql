-- updateDocument: updates one Document row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Documents SET
  LibTitle = @LibTitle,
  DocContent = @DocContent,
  DocAscii = @DocAscii,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID,
  FileExtension = @FileExtension
WHERE DocID = @DocID AND LastChanged = @LastChanged;
SELECT raiserror('The Document was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Documents WHERE DocID = @DocID;
