-- updateGroup: updates one Group row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Groups SET
  GroupName = @GroupName,
  GroupType = @GroupType,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UsrID = @UsrID
WHERE GID = @GID AND LastChanged = @LastChanged;
SELECT raiserror('The Group was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Groups WHERE GID = @GID;
