-- getRoUsagesForDocVersion: the RO usages of the contents that a doc version reaches.
SELECT * FROM vRoUsages
WHERE ContentID IN (SELECT i.ContentID FROM vItemTree t JOIN Items i ON i.ItemID = t.ItemID WHERE t.VersionID = @VersionID)
ORDER BY ROUsageID;
