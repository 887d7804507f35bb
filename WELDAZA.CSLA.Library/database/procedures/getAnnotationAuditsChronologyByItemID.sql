-- getAnnotationAuditsChronologyByItemID: every change since @DTS to the annotations of an item's subtree (the
-- procedure's when no item is given), oldest first, with the content of the item they belong to (IContentID).
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT CASE WHEN IFNULL(@ItemID, 0) = 0 THEN @ProcItemID ELSE @ItemID END, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
SELECT * FROM vAnnotationAudits WHERE ItemID IN (SELECT ItemID FROM sub) AND DTS >= IFNULL(@DTS, '1753-01-01')
ORDER BY AuditID;
