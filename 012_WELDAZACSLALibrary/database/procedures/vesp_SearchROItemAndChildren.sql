-- vesp_SearchROItemAndChildren: the items of the listed doc versions and content types that use an RO whose ROID starts
-- with @ROSearchString ("<RODbID>:<ROID start>" or the ROID start alone).
SELECT DISTINCT r.*, t.FromType AS [FromType:int], t.VersionID AS [VersionID:int]
FROM vItemTree t JOIN vItemRows r ON r.ItemID = t.ItemID JOIN RoUsages u ON u.ContentID = r.ContentID
WHERE (IFNULL(@DocVersionList, '') = '' OR instr(',' || @DocVersionList || ',', ',' || t.VersionID || ',') > 0)
  AND (IFNULL(@StepTypeList, '') = '' OR instr(',' || @StepTypeList || ',', ',' || r.Type || ',') > 0)
  AND CASE WHEN instr(@ROSearchString, ':') > 0
    THEN u.RODbID = CAST(substr(@ROSearchString, 1, instr(@ROSearchString, ':') - 1) AS int)
      AND u.ROID LIKE substr(@ROSearchString, instr(@ROSearchString, ':') + 1) || '%'
    ELSE u.ROID LIKE IFNULL(@ROSearchString, '') || '%' END
ORDER BY t.VersionID, r.ItemID;
