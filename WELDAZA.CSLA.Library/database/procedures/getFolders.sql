-- getFolders: every Folders row, with its counts and parent columns.
SELECT * FROM vFolders ORDER BY FolderID;
