-- vesp_SearchItemAndChildren: the items of the listed doc versions (@DocVersionList: VersionIDs, comma-separated; empty: all)
-- whose content types are listed (@StepTypeList: content types such as 10000,20005; empty: all) and whose text holds
-- @SearchString (* as a wildcard; @CaseSensitive 1: case counts); @StepsOnly: steps alone. Each row: the item with its content
-- and FromType.
SELECT r.*, t.FromType AS [FromType:int], t.VersionID AS [VersionID:int]
FROM vItemTree t JOIN vItemRows r ON r.ItemID = t.ItemID
WHERE (IFNULL(@DocVersionList, '') = '' OR instr(',' || @DocVersionList || ',', ',' || t.VersionID || ',') > 0)
  AND (IFNULL(@StepTypeList, '') = '' OR instr(',' || @StepTypeList || ',', ',' || r.Type || ',') > 0)
  AND (IFNULL(@StepsOnly, 0) = 0 OR r.Type >= 20000)
  AND (IFNULL(@SearchString, '') = ''
    OR (IFNULL(@CaseSensitive, 0) = 1 AND r.Text GLOB '*' || replace(@SearchString, '%', '*') || '*')
    OR (IFNULL(@CaseSensitive, 0) <> 1 AND r.Text LIKE '%' || replace(@SearchString, '*', '%') || '%'))
ORDER BY t.VersionID, r.ItemID;
