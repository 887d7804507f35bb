-- getFormatsByParentID: the formats derived from a format (the base format, its own parent, is not its own child).
SELECT * FROM vFormats WHERE ParentID = @ParentID AND FormatID <> ParentID ORDER BY Name;
