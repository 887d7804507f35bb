-- getOwnerBySessionIDandFolderID: a check-out of a session inside a folder (the folder or one below it, a doc version of
-- those, one of their procedures or documents).
WITH RECURSIVE subfolders(FolderID) AS (
  SELECT @FolderID
  UNION SELECT f.FolderID FROM subfolders x JOIN Folders f ON f.ParentID = x.FolderID AND f.FolderID <> f.ParentID
),
setversions(VersionID) AS (SELECT VersionID FROM DocVersions WHERE FolderID IN (SELECT FolderID FROM subfolders))
SELECT o.* FROM vOwners o
WHERE o.SessionID = @SessionID AND (
  (o.OwnerType IN (3, 6) AND o.OwnerItemID IN (SELECT FolderID FROM subfolders))
  OR (o.OwnerType IN (2, 7) AND o.OwnerItemID IN (SELECT VersionID FROM setversions))
  OR (o.OwnerType = 0 AND o.OwnerItemID IN (SELECT ItemID FROM vItemTree WHERE VersionID IN (SELECT VersionID FROM setversions)))
  OR (o.OwnerType = 1 AND o.OwnerItemID IN (SELECT e.DocID FROM vItemTree t JOIN Items i ON i.ItemID = t.ItemID
    JOIN Entries e ON e.ContentID = i.ContentID WHERE t.VersionID IN (SELECT VersionID FROM setversions))))
ORDER BY o.OwnerID LIMIT 1;
