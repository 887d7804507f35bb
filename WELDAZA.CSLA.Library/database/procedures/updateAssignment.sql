-- updateAssignment: updates one Assignment row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Assignments SET
  GID = @GID,
  RID = @RID,
  FolderID = @FolderID,
  StartDate = @StartDate,
  EndDate = @EndDate,
  DTS = IFNULL(@DTS, DTS),
  UsrID = @UsrID
WHERE AID = @AID AND LastChanged = @LastChanged;
SELECT raiserror('The Assignment was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Assignments WHERE AID = @AID;
