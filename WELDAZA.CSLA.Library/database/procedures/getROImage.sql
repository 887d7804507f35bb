-- getROImage: the RO image, then its figures (two result sets).
SELECT * FROM vROImages WHERE ImageID = @ImageID;
SELECT * FROM vFigures WHERE ImageID = @ImageID ORDER BY FigureID;
