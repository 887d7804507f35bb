-- getAnnotationAuditsChronologyByItemIDandUnitID: as getAnnotationAuditsChronologyByItemID, for the items whose content
-- applies to the unit.
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT CASE WHEN IFNULL(@ItemID, 0) = 0 THEN @ProcItemID ELSE @ItemID END, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
SELECT a.* FROM vAnnotationAudits a JOIN Items i ON i.ItemID = a.ItemID JOIN Contents c ON c.ContentID = i.ContentID
WHERE a.ItemID IN (SELECT ItemID FROM sub) AND a.DTS >= IFNULL(@DTS, '1753-01-01')
  AND (instr(IFNULL(c.Config, ''), 'Applicability="') = 0
    OR instr(',' || substr(c.Config, instr(c.Config, 'Applicability="') + 15,
      instr(substr(c.Config, instr(c.Config, 'Applicability="') + 15), '"') - 1) || ',', ',' || @UnitID || ',') > 0)
ORDER BY a.AuditID;
