-- getDRoUsagesByROIDsAndVersions: the document RO usages of the listed ROs in the documents that the contents of the
-- listed doc versions hold (@Versions: VersionIDs, comma-separated).
SELECT * FROM vDROUsages
WHERE (instr(',' || IFNULL(@ROIDs, '') || ',', ',' || ROID || ',') > 0
    OR instr(',' || IFNULL(@ROIDs, '') || ',', ',' || substr(ROID, 1, 12) || ',') > 0)
  AND DocID IN (SELECT e.DocID FROM vItemTree t JOIN Items i ON i.ItemID = t.ItemID JOIN Entries e ON e.ContentID = i.ContentID
    WHERE instr(',' || IFNULL(@Versions, '') || ',', ',' || t.VersionID || ',') > 0)
ORDER BY DROUsageID;
