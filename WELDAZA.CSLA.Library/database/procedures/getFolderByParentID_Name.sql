-- getFolderByParentID_Name: the folder of this name under this parent.
SELECT * FROM vFolders WHERE ParentID = @ParentID AND Name = @Name AND FolderID <> ParentID;
