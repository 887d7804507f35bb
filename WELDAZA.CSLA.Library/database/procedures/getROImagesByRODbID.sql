-- getROImagesByRODbID: the rows whose RODbID is given, with their counts and parent columns.
SELECT * FROM vROImages WHERE RODbID = @RODbID ORDER BY ImageID;
