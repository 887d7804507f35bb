-- getSessions: every Sessions row, with its counts and parent columns.
SELECT * FROM vSessions ORDER BY SessionID;
