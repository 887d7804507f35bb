-- getEntry: one Entry row by its key, with its counts and parent columns.
SELECT * FROM vEntries WHERE ContentID = @ContentID;
