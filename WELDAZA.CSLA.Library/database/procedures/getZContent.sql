-- getZContent: one ZContent row by its key, with its counts and parent columns.
SELECT * FROM vZContents WHERE ContentID = @ContentID;
