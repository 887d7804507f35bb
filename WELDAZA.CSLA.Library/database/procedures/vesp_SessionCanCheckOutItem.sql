-- vesp_SessionCanCheckOutItem: the open sessions whose check-outs stand in the way of checking out an object
-- (@ObjectType: CheckOutType 0 procedure, 1 document, 2 doc version, 3 folder, 4 session: every open session; others: the
-- same object): for a procedure, a check-out of it or of its doc version; for a doc version or folder, one of anything in it.
WITH RECURSIVE subfolders(FolderID) AS (
  SELECT @ObjectID WHERE @ObjectType = 3
  UNION SELECT f.FolderID FROM subfolders x JOIN Folders f ON f.ParentID = x.FolderID AND f.FolderID <> f.ParentID
),
setversions(VersionID) AS (
  SELECT VersionID FROM DocVersions WHERE FolderID IN (SELECT FolderID FROM subfolders)
  UNION SELECT @ObjectID WHERE @ObjectType = 2
)
SELECT s.* FROM vSessions s
WHERE s.DTSEnd IS NULL AND (@ObjectType = 4 OR EXISTS (SELECT 1 FROM Owners o WHERE o.SessionID = s.SessionID AND (
  (o.OwnerType = @ObjectType AND o.OwnerItemID = @ObjectID)
  OR (@ObjectType = 0 AND o.OwnerType = 2 AND o.OwnerItemID IN (SELECT VersionID FROM vItemTree WHERE ItemID = @ObjectID))
  OR (@ObjectType IN (2, 3) AND o.OwnerType IN (2, 7) AND o.OwnerItemID IN (SELECT VersionID FROM setversions))
  OR (@ObjectType = 3 AND o.OwnerType IN (3, 6) AND o.OwnerItemID IN (SELECT FolderID FROM subfolders))
  OR (@ObjectType IN (2, 3) AND o.OwnerType = 0 AND o.OwnerItemID IN (SELECT ItemID FROM vItemTree WHERE VersionID IN (SELECT VersionID FROM setversions)))
  OR (@ObjectType IN (2, 3) AND o.OwnerType = 1 AND o.OwnerItemID IN (SELECT e.DocID FROM vItemTree t JOIN Items i ON i.ItemID = t.ItemID
    JOIN Entries e ON e.ContentID = i.ContentID WHERE t.VersionID IN (SELECT VersionID FROM setversions))))))
ORDER BY s.SessionID;
