-- updateCheck: updates one Check row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Checks SET
  RevisionID = @RevisionID,
  StageID = @StageID,
  ConsistencyChecks = @ConsistencyChecks,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE CheckID = @CheckID AND LastChanged = @LastChanged;
SELECT raiserror('The Check was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Checks WHERE CheckID = @CheckID;
