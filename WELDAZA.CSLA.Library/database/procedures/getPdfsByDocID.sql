-- getPdfsByDocID: the rows whose DocID is given, with their counts and parent columns.
SELECT * FROM vPdfs WHERE DocID = @DocID ORDER BY DocID, DebugStatus, TopRow, PageLength, LeftMargin, PageWidth;
