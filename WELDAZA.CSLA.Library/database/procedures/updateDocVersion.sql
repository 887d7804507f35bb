-- updateDocVersion: updates one DocVersion row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE DocVersions SET
  FolderID = @FolderID,
  VersionType = @VersionType,
  Name = @Name,
  Title = @Title,
  ItemID = @ItemID,
  FormatID = @FormatID,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE VersionID = @VersionID AND LastChanged = @LastChanged;
SELECT raiserror('The DocVersion was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM DocVersions WHERE VersionID = @VersionID;
