-- getROFst: one ROFst row by its key, with its counts and parent columns.
SELECT * FROM vROFsts WHERE ROFstID = @ROFstID;
