-- getFigureByROFstID_ImageID: the figure that joins this RO.FST and this image.
SELECT * FROM vFigures WHERE ROFstID = @ROFstID AND ImageID = @ImageID;
