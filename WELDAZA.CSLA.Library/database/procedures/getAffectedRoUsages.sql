-- getAffectedRoUsages: the usages of an RO that changed (@Command: what happened to it, @RODesc: its description) in the
-- contents that the listed doc versions reach (@VersionList; empty: all); each item that uses it gets a
-- "Verification Required" annotation saying so.
INSERT INTO Annotations (ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID)
SELECT DISTINCT i.ItemID, at.TypeID, @Command || ' RO ' || IFNULL(@RODesc, ''), @Command || ' RO ' || IFNULL(@RODesc, ''), '',
  strftime('%Y-%m-%d %H:%M:%f', 'now'), @UserID
FROM RoUsages u JOIN Items i ON i.ContentID = u.ContentID
JOIN AnnotationTypes at ON at.Name = 'Verification Required'
WHERE u.RODbID = @RODbID AND (u.ROID = @ROID OR substr(u.ROID, 1, 12) = substr(@ROID, 1, 12))
  AND (IFNULL(@VersionList, '') = '' OR i.ItemID IN (SELECT t.ItemID FROM vItemTree t
    WHERE instr(',' || @VersionList || ',', ',' || t.VersionID || ',') > 0));
SELECT u.* FROM vRoUsages u
WHERE u.RODbID = @RODbID AND (u.ROID = @ROID OR substr(u.ROID, 1, 12) = substr(@ROID, 1, 12))
  AND (IFNULL(@VersionList, '') = '' OR u.ContentID IN (SELECT i.ContentID FROM vItemTree t JOIN Items i ON i.ItemID = t.ItemID
    WHERE instr(',' || @VersionList || ',', ',' || t.VersionID || ',') > 0))
ORDER BY u.ROUsageID;
