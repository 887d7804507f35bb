-- updateRODb: updates one RODb row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE RODbs SET
  ROName = @ROName,
  FolderPath = @FolderPath,
  DBConnectionString = @DBConnectionString,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE RODbID = @RODbID AND LastChanged = @LastChanged;
SELECT raiserror('The RODb was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM RODbs WHERE RODbID = @RODbID;
