-- existsFolder: the number of Folder rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Folders WHERE FolderID = @FolderID;
