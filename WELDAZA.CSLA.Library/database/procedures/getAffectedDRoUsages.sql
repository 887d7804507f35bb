-- getAffectedDRoUsages: the document usages of an RO that changed, in the documents that the listed doc versions hold
-- (@VersionList; empty: all); their cached PDFs are dropped, since the RO's value in them is stale.
DELETE FROM Pdfs WHERE DocID IN (SELECT u.DocID FROM DROUsages u
  WHERE u.RODbID = @RODbID AND (u.ROID = @ROID OR substr(u.ROID, 1, 12) = substr(@ROID, 1, 12)));
SELECT u.* FROM vDROUsages u
WHERE u.RODbID = @RODbID AND (u.ROID = @ROID OR substr(u.ROID, 1, 12) = substr(@ROID, 1, 12))
  AND (IFNULL(@VersionList, '') = '' OR u.DocID IN (SELECT e.DocID FROM vItemTree t JOIN Items i ON i.ItemID = t.ItemID
    JOIN Entries e ON e.ContentID = i.ContentID WHERE instr(',' || @VersionList || ',', ',' || t.VersionID || ',') > 0))
ORDER BY u.DROUsageID;
