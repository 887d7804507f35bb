-- getROFsts: every ROFsts row, with its counts and parent columns.
SELECT * FROM vROFsts ORDER BY ROFstID;
