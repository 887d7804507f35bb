-- getExternalTransitionsToChildren: the transitions from outside an item's subtree to the items below it (not to the item).
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT @ItemID, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
SELECT * FROM vTransitions
WHERE (ToID IN (SELECT ItemID FROM sub WHERE Level > 0) OR RangeID IN (SELECT ItemID FROM sub WHERE Level > 0))
  AND FromID NOT IN (SELECT i.ContentID FROM sub s JOIN Items i ON i.ItemID = s.ItemID)
ORDER BY TransitionID;
