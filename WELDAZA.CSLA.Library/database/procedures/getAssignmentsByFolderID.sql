-- getAssignmentsByFolderID: the rows whose FolderID is given, with their counts and parent columns.
SELECT * FROM vAssignments WHERE FolderID = @FolderID ORDER BY AID;
