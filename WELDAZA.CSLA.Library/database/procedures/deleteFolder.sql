-- deleteFolder: deletes one Folder row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Folders WHERE FolderID = @FolderID;
