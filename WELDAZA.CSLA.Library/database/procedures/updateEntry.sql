-- updateEntry: updates one Entry row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Entries SET
  DocID = @DocID,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE ContentID = @ContentID AND LastChanged = @LastChanged;
SELECT raiserror('The Entry was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Entries WHERE ContentID = @ContentID;
