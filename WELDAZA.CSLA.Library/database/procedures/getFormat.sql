-- getFormat: one Format row by its key, with its counts and parent columns.
SELECT * FROM vFormats WHERE FormatID = @FormatID;
