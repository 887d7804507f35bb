-- vesp_SearchTransitions: the items of the listed doc versions and content types that hold a transition of type @TranType
-- (-1: any) and category @TranCategory ('' any; Internal: to its own procedure; External: to another procedure of its doc
-- version; Outside: to another doc version). Each item once, in procedure order.
WITH RECURSIVE w(VersionID, ItemID, FromType, Ordinal, ParentKey) AS (
  SELECT d.VersionID, d.ItemID, 1, 0, '' FROM DocVersions d
  WHERE d.ItemID IS NOT NULL AND (IFNULL(@DocVersionList, '') = '' OR instr(',' || @DocVersionList || ',', ',' || d.VersionID || ',') > 0)
  UNION ALL
  SELECT w.VersionID, n.ItemID, w.FromType, w.Ordinal + 1, w.ParentKey FROM w JOIN Items n ON n.PreviousID = w.ItemID
  UNION ALL
  SELECT w.VersionID, p.ItemID, p.FromType, 0, w.ParentKey || printf('%d.%05d.', w.FromType, w.Ordinal)
  FROM w JOIN Items i ON i.ItemID = w.ItemID JOIN Parts p ON p.ContentID = i.ContentID
)
SELECT r.*, t.FromType AS [FromType:int], t.VersionID AS [VersionID:int]
FROM vItemTree t JOIN w ON w.ItemID = t.ItemID AND w.VersionID = t.VersionID JOIN vItemRows r ON r.ItemID = t.ItemID JOIN Transitions x ON x.FromID = r.ContentID
LEFT JOIN vItemTree tt ON tt.ItemID = x.ToID
WHERE (IFNULL(@DocVersionList, '') = '' OR instr(',' || @DocVersionList || ',', ',' || t.VersionID || ',') > 0)
  AND (IFNULL(@StepTypeList, '') = '' OR instr(',' || @StepTypeList || ',', ',' || r.Type || ',') > 0)
  AND (IFNULL(@TranType, -1) < 0 OR x.TranType = @TranType)
  AND (IFNULL(@TranCategory, '') = ''
    OR (@TranCategory = 'Internal' AND tt.ProcID = t.ProcID AND tt.VersionID = t.VersionID)
    OR (@TranCategory = 'External' AND tt.ProcID <> t.ProcID AND tt.VersionID = t.VersionID)
    OR (@TranCategory = 'Outside' AND NOT EXISTS (SELECT 1 FROM vItemTree o WHERE o.ItemID = x.ToID AND o.VersionID = t.VersionID)))
GROUP BY r.ItemID
ORDER BY t.VersionID, w.ParentKey || printf('%d.%05d', w.FromType, w.Ordinal);
