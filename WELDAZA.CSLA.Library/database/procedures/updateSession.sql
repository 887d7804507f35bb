-- updateSession: updates one Session row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Sessions SET
  UserID = @UserID,
  DTSDtart = @DTSDtart,
  DTSEnd = @DTSEnd,
  DTSActivity = @DTSActivity,
  MachineName = @MachineName,
  ProcessID = @ProcessID,
  LastContentChange = @LastContentChange
WHERE SessionID = @SessionID AND LastChanged = @LastChanged;
SELECT raiserror('The Session was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Sessions WHERE SessionID = @SessionID;
