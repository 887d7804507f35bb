-- getFolder: the folder, then its assignments, then its doc versions (three result sets).
SELECT * FROM vFolders WHERE FolderID = @FolderID;
SELECT * FROM vAssignments WHERE FolderID = @FolderID ORDER BY AID;
SELECT * FROM vDocVersions WHERE FolderID = @FolderID ORDER BY VersionID;
