-- getCheck: one Check row by its key, with its counts and parent columns.
SELECT * FROM vChecks WHERE CheckID = @CheckID;
