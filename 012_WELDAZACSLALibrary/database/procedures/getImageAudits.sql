-- getImageAudits: every ImageAudits row, with its counts and parent columns.
SELECT * FROM vImageAudits ORDER BY AuditID;
