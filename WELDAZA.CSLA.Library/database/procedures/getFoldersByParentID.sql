-- getFoldersByParentID: the child folders of a folder (the top folder, its own parent, is not its own child).
SELECT * FROM vFolders WHERE ParentID = @ParentID AND FolderID <> ParentID ORDER BY ManualOrder, Name;
