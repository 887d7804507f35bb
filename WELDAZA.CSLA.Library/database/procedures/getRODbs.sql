-- getRODbs: every RODbs row, with its counts and parent columns.
SELECT * FROM vRODbs ORDER BY RODbID;
