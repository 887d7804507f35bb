-- vesp_ListItems: an item and the siblings that follow it, in order, with their contents; FromType is the part they hang from.
WITH RECURSIVE chain(ItemID, Ordinal) AS (
  SELECT ItemID, 0 FROM Items WHERE ItemID = @ItemID
  UNION ALL
  SELECT n.ItemID, c.Ordinal + 1 FROM chain c JOIN Items n ON n.PreviousID = c.ItemID
)
SELECT r.*, @FromType AS [FromType:int], c.Ordinal AS [Ordinal:int]
FROM chain c JOIN vItemRows r ON r.ItemID = c.ItemID
ORDER BY c.Ordinal;
