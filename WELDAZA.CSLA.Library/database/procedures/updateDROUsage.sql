-- updateDROUsage: updates one DROUsage row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE DROUsages SET
  DocID = @DocID,
  ROID = @ROID,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID,
  RODbID = @RODbID
WHERE DROUsageID = @DROUsageID AND LastChanged = @LastChanged;
SELECT raiserror('The DROUsage was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM DROUsages WHERE DROUsageID = @DROUsageID;
