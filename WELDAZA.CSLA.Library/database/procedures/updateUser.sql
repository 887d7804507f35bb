-- updateUser: updates one User row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Users SET
  UserID = @UserID,
  FirstName = @FirstName,
  MiddleName = @MiddleName,
  LastName = @LastName,
  Suffix = @Suffix,
  CourtesyTitle = @CourtesyTitle,
  PhoneNumber = @PhoneNumber,
  CFGName = @CFGName,
  UserLogin = @UserLogin,
  UserName = @UserName,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UsrID = @UsrID
WHERE UID = @UID AND LastChanged = @LastChanged;
SELECT raiserror('The User was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Users WHERE UID = @UID;
