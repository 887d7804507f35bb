-- getFoldersByDBID: the rows whose DBID is given, with their counts and parent columns.
SELECT * FROM vFolders WHERE DBID = @DBID ORDER BY FolderID;
