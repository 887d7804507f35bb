-- getConnection: the connection, then its folders (two result sets).
SELECT * FROM vConnections WHERE DBID = @DBID;
SELECT * FROM vFolders WHERE DBID = @DBID ORDER BY FolderID;
