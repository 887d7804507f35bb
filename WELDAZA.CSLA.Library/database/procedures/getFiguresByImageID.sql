-- getFiguresByImageID: the rows whose ImageID is given, with their counts and parent columns.
SELECT * FROM vFigures WHERE ImageID = @ImageID ORDER BY FigureID;
