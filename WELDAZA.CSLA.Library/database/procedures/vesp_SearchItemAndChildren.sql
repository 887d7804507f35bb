-- vesp_SearchItemAndChildren: the items of the listed doc versions (@DocVersionList: VersionIDs, comma-separated; empty: all)
-- whose content types are listed (@StepTypeList: content types such as 10000,20005; empty: all) and whose text holds
-- @SearchString; @StepsOnly: steps alone. Each item once, in procedure order: the item with its content and FromType.
--   Wild cards: * anything, ? one character (?* one or more); @CaseSensitive 1: case counts.
--   @IncludeLinks (ItemSearchIncludeLinks): 0 Nothing, the text of RO and transition links is left out; 1 Value, their shown
--   value is kept, their hidden link markup left out; 2 Everything, all of it.
--   @IncludeSpecialCharacters: the codes of special characters in the text (\u160?, \'B0, as the panel converts the search
--   text's symbols) match those codes in @SearchString (their ? is no wild card, hex digits of either case); off: they are
--   left out of the text.
--   @UnitPrefix: the unit's procedure number prefix; a procedure is also found by its number shown with it.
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
  -- the search text as a regular expression: the codes' ? kept (char(2)), * and ? as wild cards (char(3), char(4)), the
  -- rest escaped, hex codes in either case
  SELECT CASE WHEN IFNULL(@SearchString, '') = '' THEN NULL ELSE
    '(?s)' || CASE WHEN IFNULL(@CaseSensitive, 0) = 1 THEN '' ELSE '(?i)' END
    || regexp_replace(replace(replace(replace(regexp_replace(replace(replace(
      CASE WHEN IFNULL(@IncludeSpecialCharacters, 0) <> 0 THEN regexp_replace(@SearchString, '(\\u[0-9]+)\?', '$1' || char(2)) ELSE @SearchString END,
      '*', char(3)), '?', char(4)), '[\\.^$|()\[\]{}+*?]', '\$0'), char(2), '\?'), char(3), '.*'), char(4), '.'),
      '\\\\''[0-9A-Fa-f]{2}', '(?i:$0)') END
)
SELECT r.*, t.FromType AS [FromType:int], t.VersionID AS [VersionID:int]
FROM t JOIN vItemRows r ON r.ItemID = t.ItemID CROSS JOIN s
WHERE (IFNULL(@StepTypeList, '') = '' OR instr(',' || @StepTypeList || ',', ',' || r.Type || ',') > 0)
  AND (IFNULL(@StepsOnly, 0) = 0 OR r.Type >= 20000)
  AND (s.Pattern IS NULL
    OR regexp_replace(CASE IFNULL(@IncludeLinks, 2)
      WHEN 0 THEN regexp_replace(r.Text, '(?s)(\\v )?<START\].*?\[END>(\\v0 ?)?', '')
      WHEN 1 THEN regexp_replace(r.Text, '(?s)(\\v )?<START\](\\[^v \\]+)*\\v0(\\[^v \\]+)* (.*?)(\\[^v \\]+)*\\v(\\[^v \\]+)* #Link:.*?\[END>(\\v0 ?)?', '$4')
      ELSE r.Text END, CASE WHEN IFNULL(@IncludeSpecialCharacters, 0) <> 0 THEN '(?!)' ELSE '\\u[0-9]+\?|\\''[0-9A-Fa-f]{2}' END, '') REGEXP s.Pattern
    OR (r.Type < 10000 AND IFNULL(@UnitPrefix, '') || r.Number REGEXP s.Pattern))
GROUP BY r.ItemID
ORDER BY t.VersionID, t.ParentKey || printf('%d.%05d', t.FromType, t.Ordinal);
