-- updateAssociation: updates one Association row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Associations SET
  VersionID = @VersionID,
  ROFstID = @ROFstID,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE AssociationID = @AssociationID AND LastChanged = @LastChanged;
SELECT raiserror('The Association was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Associations WHERE AssociationID = @AssociationID;
