-- vesp_SearchAnnotationItemAndChildren: the items of the listed doc versions and content types that have an annotation of
-- the listed types (@AnnotationTypeList: TypeIDs, comma-separated; empty: all) whose search text holds @SearchString (wild
-- cards * anything, ? one character; @CaseSensitive 1: case counts). Each item once, in procedure order, with its first
-- such annotation (SearchAnnotationID). @UnitPrefix: no procedure number is matched or shown here.
WITH RECURSIVE t(VersionID, ItemID, FromType, Ordinal, ParentKey) AS (
  SELECT d.VersionID, d.ItemID, 1, 0, '' FROM DocVersions d
  WHERE d.ItemID IS NOT NULL AND (IFNULL(@DocVersionList, '') = '' OR instr(',' || @DocVersionList || ',', ',' || d.VersionID || ',') > 0)
  UNION ALL
  SELECT t.VersionID, n.ItemID, t.FromType, t.Ordinal + 1, t.ParentKey FROM t JOIN Items n ON n.PreviousID = t.ItemID
  UNION ALL
  SELECT t.VersionID, p.ItemID, p.FromType, 0, t.ParentKey || printf('%d.%05d.', t.FromType, t.Ordinal)
  FROM t JOIN Items i ON i.ItemID = t.ItemID JOIN Parts p ON p.ContentID = i.ContentID
),
s(Pattern) AS (
  -- the search text as a regular expression: * and ? as wild cards (char(3), char(4)), the rest escaped
  SELECT CASE WHEN IFNULL(@SearchString, '') = '' THEN NULL ELSE
    '(?s)' || CASE WHEN IFNULL(@CaseSensitive, 0) = 1 THEN '' ELSE '(?i)' END
    || replace(replace(regexp_replace(replace(replace(@SearchString, '*', char(3)), '?', char(4)), '[\\.^$|()\[\]{}+*?]', '\$0'),
      char(3), '.*'), char(4), '.') END
)
SELECT r.*, t.FromType AS [FromType:int], t.VersionID AS [VersionID:int], MIN(a.AnnotationID) AS [SearchAnnotationID:int]
FROM t JOIN vItemRows r ON r.ItemID = t.ItemID JOIN Annotations a ON a.ItemID = t.ItemID CROSS JOIN s
WHERE (IFNULL(@StepTypeList, '') = '' OR instr(',' || @StepTypeList || ',', ',' || r.Type || ',') > 0)
  AND (IFNULL(@AnnotationTypeList, '') = '' OR instr(',' || @AnnotationTypeList || ',', ',' || a.TypeID || ',') > 0)
  AND (s.Pattern IS NULL OR a.SearchText REGEXP s.Pattern)
GROUP BY r.ItemID
ORDER BY t.VersionID, t.ParentKey || printf('%d.%05d', t.FromType, t.Ordinal);
