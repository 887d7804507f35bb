-- getOwnerBySessionIDandVersionID: a check-out of a session inside a doc version: the doc version itself (OwnerType 2), one
-- of its procedures (0) or a document that its contents hold (1).
SELECT o.* FROM vOwners o
WHERE o.SessionID = @SessionID AND (
  (o.OwnerType = 2 AND o.OwnerItemID = @VersionID)
  OR (o.OwnerType = 0 AND o.OwnerItemID IN (SELECT ItemID FROM vItemTree WHERE VersionID = @VersionID))
  OR (o.OwnerType = 1 AND o.OwnerItemID IN (SELECT e.DocID FROM vItemTree t JOIN Items i ON i.ItemID = t.ItemID
    JOIN Entries e ON e.ContentID = i.ContentID WHERE t.VersionID = @VersionID)))
ORDER BY o.OwnerID LIMIT 1;
