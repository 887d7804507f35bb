-- updateFormat: updates one Format row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Formats SET
  ParentID = @ParentID,
  Name = @Name,
  Description = @Description,
  Data = @Data,
  GenMac = @GenMac,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE FormatID = @FormatID AND LastChanged = @LastChanged;
SELECT raiserror('The Format was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Formats WHERE FormatID = @FormatID;
