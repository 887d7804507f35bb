-- getRoUsagesByRoidsAndVersions: the RO usages of the listed ROs in the contents that the listed doc versions reach
-- (@Versions: VersionIDs, comma-separated).
SELECT * FROM vRoUsages
WHERE (instr(',' || IFNULL(@ROIDS, '') || ',', ',' || ROID || ',') > 0
    OR instr(',' || IFNULL(@ROIDS, '') || ',', ',' || substr(ROID, 1, 12) || ',') > 0)
  AND ContentID IN (SELECT i.ContentID FROM vItemTree t JOIN Items i ON i.ItemID = t.ItemID
    WHERE instr(',' || IFNULL(@Versions, '') || ',', ',' || t.VersionID || ',') > 0)
ORDER BY ROUsageID;
