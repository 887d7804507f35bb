-- getContentAuditsChronologyByItemIDandUnitID: as getContentAuditsChronologyByItemID, for the contents that apply to the
-- unit (a Config without <MasterSlave Applicability=...>, or one whose list holds @UnitID).
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT CASE WHEN IFNULL(@SelectedItemID, 0) = 0 THEN @ProcedureItemID ELSE @SelectedItemID END, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
),
held(ItemID, ContentID) AS (
  SELECT i.ItemID, i.ContentID FROM sub s JOIN Items i ON i.ItemID = s.ItemID
  UNION
  SELECT x.ItemID, x.ContentID FROM ItemAudits x
  WHERE IFNULL(@IncludeDeletedChildren, 0) <> 0 AND x.DeleteStatus > 0
    AND (x.PreviousID IN (SELECT ItemID FROM sub) OR EXISTS (SELECT 1 FROM PartAudits p JOIN Items pi ON pi.ContentID = p.ContentID
      WHERE p.ItemID = x.ItemID AND pi.ItemID IN (SELECT ItemID FROM sub)))
)
SELECT a.AuditID, a.ContentID, a.Number, a.Text, a.Type, a.FormatID, a.Config, a.DTS, a.UserID, a.DeleteStatus,
  a.ActionWhat, a.ActionWhen, a.Path, a.TypeName, h.ItemID AS [ItemID:int]
FROM vContentAudits a JOIN held h ON h.ContentID = a.ContentID
WHERE a.DTS >= IFNULL(@DTS, '1753-01-01')
  AND (instr(IFNULL(a.Config, ''), 'Applicability="') = 0
    OR instr(',' || substr(a.Config, instr(a.Config, 'Applicability="') + 15,
      instr(substr(a.Config, instr(a.Config, 'Applicability="') + 15), '"') - 1) || ',', ',' || @UnitID || ',') > 0)
ORDER BY a.AuditID;
