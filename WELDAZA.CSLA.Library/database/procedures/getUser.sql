-- getUser: one User row by its key, with its counts and parent columns.
SELECT * FROM vUsers WHERE UID = @UID;
