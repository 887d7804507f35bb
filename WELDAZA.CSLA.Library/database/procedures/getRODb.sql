-- getRODb: one RODb row by its key, with its counts and parent columns.
SELECT * FROM vRODbs WHERE RODbID = @RODbID;
