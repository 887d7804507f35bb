-- vesp_GetTransitionReportData: the transitions held by a procedure of a doc version, with level 0 for those to the same
-- procedure, 1 to another procedure of the doc version, 2 to an item outside it.
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT @ProcedureID, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
SELECT x.*, CASE WHEN x.ToID IN (SELECT ItemID FROM sub) THEN 0
  WHEN EXISTS (SELECT 1 FROM vItemTree t WHERE t.ItemID = x.ToID AND t.VersionID = @VersionID) THEN 1 ELSE 2 END AS level
FROM vTransitions x
WHERE x.FromID IN (SELECT i.ContentID FROM sub s JOIN Items i ON i.ItemID = s.ItemID)
ORDER BY x.TransitionID;
