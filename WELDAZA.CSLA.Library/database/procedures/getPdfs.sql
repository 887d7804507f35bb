-- getPdfs: every Pdfs row, with its counts and parent columns.
SELECT * FROM vPdfs ORDER BY DocID, DebugStatus, TopRow, PageLength, LeftMargin, PageWidth;
