-- addFiguresByROFstIDandImageIDs: a figure for each image of the comma-separated @ImageIDs that this RO.FST lacks.
INSERT INTO Figures (ROFstID, ImageID, Config, DTS, UserID)
SELECT @ROFstID, i.ImageID, '', i.DTS, i.UserID
FROM json_each('[' || IFNULL(@ImageIDs, '') || ']') j JOIN ROImages i ON i.ImageID = j.value
WHERE NOT EXISTS (SELECT 1 FROM Figures f WHERE f.ROFstID = @ROFstID AND f.ImageID = i.ImageID);
