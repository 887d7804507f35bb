-- vesp_SearchTransitions: the items of the listed doc versions and content types that hold a transition of type @TranType
-- (-1: any) and category @TranCategory ('' any; Internal: to its own procedure; External: to another procedure of its doc
-- version; Outside: to another doc version).
SELECT DISTINCT r.*, t.FromType AS [FromType:int], t.VersionID AS [VersionID:int]
FROM vItemTree t JOIN vItemRows r ON r.ItemID = t.ItemID JOIN Transitions x ON x.FromID = r.ContentID
LEFT JOIN vItemTree tt ON tt.ItemID = x.ToID
WHERE (IFNULL(@DocVersionList, '') = '' OR instr(',' || @DocVersionList || ',', ',' || t.VersionID || ',') > 0)
  AND (IFNULL(@StepTypeList, '') = '' OR instr(',' || @StepTypeList || ',', ',' || r.Type || ',') > 0)
  AND (IFNULL(@TranType, -1) < 0 OR x.TranType = @TranType)
  AND (IFNULL(@TranCategory, '') = ''
    OR (@TranCategory = 'Internal' AND tt.ProcID = t.ProcID AND tt.VersionID = t.VersionID)
    OR (@TranCategory = 'External' AND tt.ProcID <> t.ProcID AND tt.VersionID = t.VersionID)
    OR (@TranCategory = 'Outside' AND NOT EXISTS (SELECT 1 FROM vItemTree o WHERE o.ItemID = x.ToID AND o.VersionID = t.VersionID)))
ORDER BY t.VersionID, r.ItemID;
