-- vesp_ListItemAndChildren: an item (Level 0, with @ParentID) and every item below it, parents before children: each row is
-- the item with its content (vItemRows), its parent's ItemID, its depth, its zero-based place among its siblings and the
-- part it hangs from (FromType).
WITH RECURSIVE tree(ItemID, ParentID, Level, Ordinal, FromType, ParentPath, Path) AS (
  SELECT ItemID, @ParentID, 0, 0, 0, '', '' FROM Items WHERE ItemID = @ItemID
  UNION ALL
  SELECT p.ItemID, t.ItemID, t.Level + 1, 0, p.FromType, t.Path, t.Path || printf('/%02d%06d', p.FromType, 0)
  FROM tree t JOIN Items i ON i.ItemID = t.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL
  SELECT n.ItemID, t.ParentID, t.Level, t.Ordinal + 1, t.FromType, t.ParentPath, t.ParentPath || printf('/%02d%06d', t.FromType, t.Ordinal + 1)
  FROM tree t JOIN Items n ON n.PreviousID = t.ItemID WHERE t.Level > 0
)
SELECT r.*, t.ParentID AS [ParentID:int], t.Level AS [Level:int], t.Ordinal AS [Ordinal:int], t.FromType AS [FromType:int]
FROM tree t JOIN vItemRows r ON r.ItemID = t.ItemID
ORDER BY t.Path;
