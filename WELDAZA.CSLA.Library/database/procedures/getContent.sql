-- getContent: one Content row by its key, with its counts and parent columns.
SELECT * FROM vContents WHERE ContentID = @ContentID;
