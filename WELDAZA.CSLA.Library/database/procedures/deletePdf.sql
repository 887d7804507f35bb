-- deletePdf: deletes one Pdf row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Pdfs WHERE DocID = @DocID AND DebugStatus = @DebugStatus AND TopRow = @TopRow AND PageLength = @PageLength AND LeftMargin = @LeftMargin AND PageWidth = @PageWidth;
