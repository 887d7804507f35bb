-- getROImageByRODbID_FileName_DTS: the image of this RO database with this file name and date.
SELECT * FROM vROImages WHERE RODbID = @RODbID AND FileName = @FileName AND DTS = @DTS ORDER BY ImageID DESC LIMIT 1;
