-- updateMembership: updates one Membership row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Memberships SET
  UID = @UID,
  GID = @GID,
  StartDate = @StartDate,
  EndDate = @EndDate,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UsrID = @UsrID
WHERE UGID = @UGID AND LastChanged = @LastChanged;
SELECT raiserror('The Membership was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Memberships WHERE UGID = @UGID;
