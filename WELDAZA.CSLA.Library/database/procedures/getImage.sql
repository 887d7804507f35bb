-- getImage: one Image row by its key, with its counts and parent columns.
SELECT * FROM vImages WHERE ContentID = @ContentID;
