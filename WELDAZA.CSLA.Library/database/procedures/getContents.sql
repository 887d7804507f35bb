-- getContents: every Contents row, with its counts and parent columns.
SELECT * FROM vContents ORDER BY ContentID;
