-- getDocVersionsByFormatID: the rows whose FormatID is given, with their counts and parent columns.
SELECT * FROM vDocVersions WHERE FormatID = @FormatID ORDER BY VersionID;
