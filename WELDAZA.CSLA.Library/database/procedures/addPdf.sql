-- addPdf: inserts one Pdf row; outputs @newLastChanged.
INSERT INTO Pdfs (DocID, DebugStatus, TopRow, PageLength, LeftMargin, PageWidth, PageCount, DocPdf, DTS, UserID)
VALUES (@DocID, @DebugStatus, @TopRow, @PageLength, @LeftMargin, @PageWidth, @PageCount, @DocPdf, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT LastChanged AS [@newLastChanged] FROM Pdfs WHERE rowid = last_insert_rowid();
