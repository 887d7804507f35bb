-- getFigure: one Figure row by its key, with its counts and parent columns.
SELECT * FROM vFigures WHERE FigureID = @FigureID;
