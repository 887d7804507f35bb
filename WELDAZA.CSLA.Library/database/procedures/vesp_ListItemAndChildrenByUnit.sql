-- vesp_ListItemAndChildrenByUnit: as vesp_ListItemAndChildren, leaving out the items (and what is below them) whose
-- content's Config limits them to other units (<MasterSlave Applicability="1,3"/>: a list without @UnitID).
WITH RECURSIVE tree(ItemID, ParentID, Level, Ordinal, FromType, ParentPath, Path) AS (
  SELECT ItemID, @ParentID, 0, 0, 0, '', '' FROM Items WHERE ItemID = @ItemID
  UNION ALL
  SELECT p.ItemID, t.ItemID, t.Level + 1, 0, p.FromType, t.Path, t.Path || printf('/%02d%06d', p.FromType, 0)
  FROM tree t JOIN Items i ON i.ItemID = t.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL
  SELECT n.ItemID, t.ParentID, t.Level, t.Ordinal + 1, t.FromType, t.ParentPath, t.ParentPath || printf('/%02d%06d', t.FromType, t.Ordinal + 1)
  FROM tree t JOIN Items n ON n.PreviousID = t.ItemID WHERE t.Level > 0
),
excluded(Path) AS (
  SELECT t.Path FROM tree t JOIN Items i ON i.ItemID = t.ItemID JOIN Contents c ON c.ContentID = i.ContentID
  WHERE t.Level > 0 AND instr(IFNULL(c.Config, ''), 'Applicability="') > 0
    AND instr(',' || substr(c.Config, instr(c.Config, 'Applicability="') + 15,
      instr(substr(c.Config, instr(c.Config, 'Applicability="') + 15), '"') - 1) || ',', ',' || @UnitID || ',') = 0
)
SELECT r.*, t.ParentID AS [ParentID:int], t.Level AS [Level:int], t.Ordinal AS [Ordinal:int], t.FromType AS [FromType:int]
FROM tree t JOIN vItemRows r ON r.ItemID = t.ItemID
WHERE NOT EXISTS (SELECT 1 FROM excluded x WHERE t.Path = x.Path OR t.Path LIKE x.Path || '/%')
ORDER BY t.Path;
