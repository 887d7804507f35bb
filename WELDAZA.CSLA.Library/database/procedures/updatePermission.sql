-- updatePermission: updates one Permission row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Permissions SET
  RID = @RID,
  PermLevel = @PermLevel,
  VersionType = @VersionType,
  PermValue = @PermValue,
  PermAD = @PermAD,
  StartDate = @StartDate,
  EndDate = @EndDate,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UsrID = @UsrID
WHERE PID = @PID AND LastChanged = @LastChanged;
SELECT raiserror('The Permission was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Permissions WHERE PID = @PID;
