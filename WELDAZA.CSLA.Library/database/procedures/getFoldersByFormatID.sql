-- getFoldersByFormatID: the rows whose FormatID is given, with their counts and parent columns.
SELECT * FROM vFolders WHERE FormatID = @FormatID ORDER BY FolderID;
