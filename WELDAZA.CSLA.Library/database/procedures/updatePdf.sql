-- updatePdf: updates one Pdf row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Pdfs SET
  PageCount = @PageCount,
  DocPdf = @DocPdf,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE DocID = @DocID AND DebugStatus = @DebugStatus AND TopRow = @TopRow AND PageLength = @PageLength AND LeftMargin = @LeftMargin AND PageWidth = @PageWidth AND LastChanged = @LastChanged;
SELECT raiserror('The Pdf was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Pdfs WHERE DocID = @DocID AND DebugStatus = @DebugStatus AND TopRow = @TopRow AND PageLength = @PageLength AND LeftMargin = @LeftMargin AND PageWidth = @PageWidth;
