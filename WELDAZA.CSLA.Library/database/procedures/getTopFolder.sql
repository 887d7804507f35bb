-- getTopFolder: the top folder, the one that is its own parent.
SELECT * FROM vFolders WHERE FolderID = ParentID ORDER BY FolderID LIMIT 1;
