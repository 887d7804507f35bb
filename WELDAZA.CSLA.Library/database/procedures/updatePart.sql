-- updatePart: updates one Part row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Parts SET
  ItemID = @ItemID,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE ContentID = @ContentID AND FromType = @FromType AND LastChanged = @LastChanged;
SELECT raiserror('The Part was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Parts WHERE ContentID = @ContentID AND FromType = @FromType;
