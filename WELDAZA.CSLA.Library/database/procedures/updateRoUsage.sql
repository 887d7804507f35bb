-- updateRoUsage: updates one RoUsage row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE RoUsages SET
  ContentID = @ContentID,
  ROID = @ROID,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID,
  RODbID = @RODbID
WHERE ROUsageID = @ROUsageID AND LastChanged = @LastChanged;
SELECT raiserror('The RoUsage was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM RoUsages WHERE ROUsageID = @ROUsageID;
