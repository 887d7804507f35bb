-- updateROFst: updates one ROFst row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE ROFsts SET
  RODbID = @RODbID,
  ROLookup = @ROLookup,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE ROFstID = @ROFstID AND LastChanged = @LastChanged;
SELECT raiserror('The ROFst was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM ROFsts WHERE ROFstID = @ROFstID;
