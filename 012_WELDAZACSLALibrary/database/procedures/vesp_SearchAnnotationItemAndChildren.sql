-- vesp_SearchAnnotationItemAndChildren: the items of the listed doc versions and content types that have an annotation of
-- the listed types (@AnnotationTypeList: TypeIDs, comma-separated; empty: all) whose search text holds @SearchString; one row
-- for each such annotation (SearchAnnotationID).
SELECT DISTINCT r.*, t.FromType AS [FromType:int], t.VersionID AS [VersionID:int], a.AnnotationID AS [SearchAnnotationID:int]
FROM vItemTree t JOIN vItemRows r ON r.ItemID = t.ItemID JOIN Annotations a ON a.ItemID = t.ItemID
WHERE (IFNULL(@DocVersionList, '') = '' OR instr(',' || @DocVersionList || ',', ',' || t.VersionID || ',') > 0)
  AND (IFNULL(@StepTypeList, '') = '' OR instr(',' || @StepTypeList || ',', ',' || r.Type || ',') > 0)
  AND (IFNULL(@AnnotationTypeList, '') = '' OR instr(',' || @AnnotationTypeList || ',', ',' || a.TypeID || ',') > 0)
  AND (IFNULL(@SearchString, '') = ''
    OR (IFNULL(@CaseSensitive, 0) = 1 AND a.SearchText GLOB '*' || replace(@SearchString, '%', '*') || '*')
    OR (IFNULL(@CaseSensitive, 0) = 0 AND a.SearchText LIKE '%' || replace(@SearchString, '*', '%') || '%'))
ORDER BY t.VersionID, r.ItemID;
