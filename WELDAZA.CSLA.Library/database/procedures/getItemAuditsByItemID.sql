-- getItemAuditsByItemID: the items deleted beside or below the item @ItemID (or the item itself) and not restored since,
-- latest first, each by its last audit row, for the History tab's "Deleted Items": Level 0 the item that stood right before it,
-- Level 1 the one right after it, Level 2 the first item of one of its parts (or the item itself).
SELECT v.AuditID, v.ItemID, v.PreviousID, v.ContentID, v.DTS, v.UserID, v.DeleteStatus, v.ActionWhat, v.ActionWhen, v.ItemType,
  CASE WHEN v.PreviousID = @ItemID THEN 1
    WHEN EXISTS (SELECT 1 FROM ItemAudits s WHERE s.ItemID = @ItemID AND s.PreviousID = v.ItemID) THEN 0 ELSE 2 END AS Level
FROM vItemAudits v
WHERE v.DeleteStatus > 0 AND v.ItemID NOT IN (SELECT ItemID FROM Items)
  AND v.AuditID = (SELECT MAX(b.AuditID) FROM ItemAudits b WHERE b.ItemID = v.ItemID)
  AND (v.ItemID = @ItemID OR v.PreviousID = @ItemID
    OR EXISTS (SELECT 1 FROM ItemAudits s WHERE s.ItemID = @ItemID AND s.PreviousID = v.ItemID)
    OR v.ItemID IN (SELECT p.ItemID FROM PartAudits p WHERE p.ContentID = (SELECT ContentID FROM Items WHERE ItemID = @ItemID)))
ORDER BY v.AuditID DESC;
