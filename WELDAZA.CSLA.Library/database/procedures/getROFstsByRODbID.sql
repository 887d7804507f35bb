-- getROFstsByRODbID: the rows whose RODbID is given, with their counts and parent columns.
SELECT * FROM vROFsts WHERE RODbID = @RODbID ORDER BY ROFstID;
