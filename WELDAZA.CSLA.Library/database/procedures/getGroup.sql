-- getGroup: one Group row by its key, with its counts and parent columns.
SELECT * FROM vGroups WHERE GID = @GID;
