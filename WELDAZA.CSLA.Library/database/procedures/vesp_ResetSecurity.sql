-- vesp_ResetSecurity: puts security back to the seed's: only the Administrators group keeps its members, and its
-- Administrator role on the top folder is the only assignment left. Users stay.
DELETE FROM Memberships WHERE GID <> IFNULL((SELECT GID FROM Groups WHERE GroupName = 'Administrators'), 0);
DELETE FROM Assignments WHERE NOT (GID = (SELECT GID FROM Groups WHERE GroupName = 'Administrators')
  AND RID = (SELECT RID FROM Roles WHERE Name = 'Administrator') AND FolderID = (SELECT FolderID FROM Folders WHERE FolderID = ParentID));
INSERT INTO Assignments (GID, RID, FolderID, StartDate, DTS, UsrID)
SELECT g.GID, r.RID, f.FolderID, strftime('%Y-%m-%d %H:%M:%f', 'now'), strftime('%Y-%m-%d %H:%M:%f', 'now'), 'Reset'
FROM Groups g, Roles r, Folders f
WHERE g.GroupName = 'Administrators' AND r.Name = 'Administrator' AND f.FolderID = f.ParentID
  AND NOT EXISTS (SELECT 1 FROM Assignments a WHERE a.GID = g.GID AND a.RID = r.RID AND a.FolderID = f.FolderID);
