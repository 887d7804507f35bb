-- getPdf: one Pdf row by its key, with its counts and parent columns.
SELECT * FROM vPdfs WHERE DocID = @DocID AND DebugStatus = @DebugStatus AND TopRow = @TopRow AND PageLength = @PageLength AND LeftMargin = @LeftMargin AND PageWidth = @PageWidth;
