-- updateFolder: updates one Folder row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Folders SET
  ParentID = @ParentID,
  DBID = @DBID,
  Name = @Name,
  Title = @Title,
  ShortName = @ShortName,
  FormatID = @FormatID,
  ManualOrder = @ManualOrder,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UsrID = @UsrID
WHERE FolderID = @FolderID AND LastChanged = @LastChanged;
SELECT raiserror('The Folder was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Folders WHERE FolderID = @FolderID;
