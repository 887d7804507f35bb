-- getROImages: every ROImages row, with its counts and parent columns.
SELECT * FROM vROImages ORDER BY ImageID;
