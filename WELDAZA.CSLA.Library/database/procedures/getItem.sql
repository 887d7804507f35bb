-- getItem: one Item row by its key, with its counts and parent columns.
SELECT * FROM vItems WHERE ItemID = @ItemID;
