-- updateRevision: updates one Revision row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Revisions SET
  ItemID = @ItemID,
  TypeID = @TypeID,
  RevisionNumber = @RevisionNumber,
  RevisionDate = @RevisionDate,
  Notes = @Notes,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE RevisionID = @RevisionID AND LastChanged = @LastChanged;
SELECT raiserror('The Revision was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Revisions WHERE RevisionID = @RevisionID;
