-- getDROUsagesForProc: the RO usages of the Word documents that the contents of a procedure hold (entries).
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT @ItemID, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
SELECT * FROM vDROUsages
WHERE DocID IN (SELECT e.DocID FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Entries e ON e.ContentID = i.ContentID)
ORDER BY DROUsageID;
