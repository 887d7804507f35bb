-- vesp_ListContentsByItemID: the contents of an item and of every item below it.
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT @ItemID, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
SELECT * FROM vContents WHERE ContentID IN (SELECT i.ContentID FROM sub s JOIN Items i ON i.ItemID = s.ItemID)
ORDER BY ContentID;
