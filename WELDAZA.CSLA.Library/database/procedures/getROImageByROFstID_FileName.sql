-- getROImageByROFstID_FileName: the image of this file name that a figure of this RO.FST uses.
SELECT i.* FROM vROImages i JOIN Figures f ON f.ImageID = i.ImageID
WHERE f.ROFstID = @ROFstID AND i.FileName = @FileName ORDER BY i.ImageID DESC LIMIT 1;
