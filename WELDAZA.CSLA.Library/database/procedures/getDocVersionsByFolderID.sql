-- getDocVersionsByFolderID: the rows whose FolderID is given, with their counts and parent columns.
SELECT * FROM vDocVersions WHERE FolderID = @FolderID ORDER BY VersionID;
