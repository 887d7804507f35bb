-- getRODbByFolderPath: the RO database kept in this folder.
SELECT * FROM vRODbs WHERE FolderPath = @FolderPath ORDER BY RODbID LIMIT 1;
