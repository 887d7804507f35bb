-- getContentsByFormatID: the rows whose FormatID is given, with their counts and parent columns.
SELECT * FROM vContents WHERE FormatID = @FormatID ORDER BY ContentID;
