-- vesp_SearchROItemAndChildren: the items of the listed doc versions and content types that use an RO whose ROID starts
-- with one of @ROSearchString's ("<RODbID>:<ROID start>[,<ROID start>...]" or the ROID starts alone; a 16-character ROID is
-- the 12-character one with its return value, "0000" for all). Each item once, in procedure order. @UnitPrefix: no procedure
-- number is matched or shown here.
WITH RECURSIVE t(VersionID, ItemID, FromType, Ordinal, ParentKey) AS (
  SELECT d.VersionID, d.ItemID, 1, 0, '' FROM DocVersions d
  WHERE d.ItemID IS NOT NULL AND (IFNULL(@DocVersionList, '') = '' OR instr(',' || @DocVersionList || ',', ',' || d.VersionID || ',') > 0)
  UNION ALL
  SELECT t.VersionID, n.ItemID, t.FromType, t.Ordinal + 1, t.ParentKey FROM t JOIN Items n ON n.PreviousID = t.ItemID
  UNION ALL
  SELECT t.VersionID, p.ItemID, p.FromType, 0, t.ParentKey || printf('%d.%05d.', t.FromType, t.Ordinal)
  FROM t JOIN Items i ON i.ItemID = t.ItemID JOIN Parts p ON p.ContentID = i.ContentID
),
q(RODbID, Rest) AS (
  SELECT CASE WHEN instr(@ROSearchString, ':') > 0 THEN CAST(substr(@ROSearchString, 1, instr(@ROSearchString, ':') - 1) AS int) END,
    substr(IFNULL(@ROSearchString, ''), instr(IFNULL(@ROSearchString, ''), ':') + 1) || ','
),
l(ROID, Rest) AS (
  SELECT NULL, Rest FROM q
  UNION ALL
  SELECT substr(substr(Rest, 1, instr(Rest, ',') - 1), 1, 12), substr(Rest, instr(Rest, ',') + 1) FROM l WHERE Rest <> ''
)
SELECT r.*, t.FromType AS [FromType:int], t.VersionID AS [VersionID:int]
FROM t JOIN vItemRows r ON r.ItemID = t.ItemID JOIN RoUsages u ON u.ContentID = r.ContentID CROSS JOIN q
JOIN l ON l.ROID IS NOT NULL AND (l.ROID <> '' OR q.Rest = ',') AND u.ROID LIKE l.ROID || '%'
WHERE (IFNULL(@StepTypeList, '') = '' OR instr(',' || @StepTypeList || ',', ',' || r.Type || ',') > 0)
  AND (q.RODbID IS NULL OR u.RODbID = q.RODbID)
GROUP BY r.ItemID
ORDER BY t.VersionID, t.ParentKey || printf('%d.%05d', t.FromType, t.Ordinal);
