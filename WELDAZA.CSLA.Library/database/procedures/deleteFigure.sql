-- deleteFigure: deletes one Figure row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Figures WHERE FigureID = @FigureID;
