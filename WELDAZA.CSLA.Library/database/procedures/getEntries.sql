-- getEntries: every Entries row, with its counts and parent columns.
SELECT * FROM vEntries ORDER BY ContentID;
