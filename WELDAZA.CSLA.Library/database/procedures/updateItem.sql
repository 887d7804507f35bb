-- updateItem: updates one Item row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Items SET
  PreviousID = @PreviousID,
  ContentID = @ContentID,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE ItemID = @ItemID AND LastChanged = @LastChanged;
SELECT raiserror('The Item was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Items WHERE ItemID = @ItemID;
