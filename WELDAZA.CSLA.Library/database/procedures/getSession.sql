-- getSession: one Session row by its key, with its counts and parent columns.
SELECT * FROM vSessions WHERE SessionID = @SessionID;
