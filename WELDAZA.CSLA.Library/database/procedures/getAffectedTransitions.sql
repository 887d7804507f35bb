-- getAffectedTransitions: the transitions that point to an item or to an item below it (their text changes with its number).
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT @ItemID, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
SELECT * FROM vTransitions WHERE ToID IN (SELECT ItemID FROM sub) OR RangeID IN (SELECT ItemID FROM sub)
ORDER BY TransitionID;
