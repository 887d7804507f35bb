-- addFolder: inserts one Folder row; outputs @newFolderID, @newLastChanged.
INSERT INTO Folders (ParentID, DBID, Name, Title, ShortName, FormatID, ManualOrder, Config, DTS, UsrID)
VALUES (@ParentID, @DBID, @Name, @Title, @ShortName, @FormatID, @ManualOrder, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UsrID);
SELECT FolderID AS [@newFolderID], LastChanged AS [@newLastChanged] FROM Folders WHERE rowid = last_insert_rowid();
