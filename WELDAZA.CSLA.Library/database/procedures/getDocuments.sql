-- getDocuments: every Documents row, with its counts and parent columns.
SELECT * FROM vDocuments ORDER BY DocID;
