-- getFormats: every Formats row, with its counts and parent columns.
SELECT * FROM vFormats ORDER BY FormatID;
