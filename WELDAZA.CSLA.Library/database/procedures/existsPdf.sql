-- existsPdf: the number of Pdf rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Pdfs WHERE DocID = @DocID AND DebugStatus = @DebugStatus AND TopRow = @TopRow AND PageLength = @PageLength AND LeftMargin = @LeftMargin AND PageWidth = @PageWidth;
