-- getFiguresByROFstID: the rows whose ROFstID is given, with their counts and parent columns.
SELECT * FROM vFigures WHERE ROFstID = @ROFstID ORDER BY FigureID;
