-- getContentAudits: every ContentAudits row, with its counts and parent columns.
SELECT * FROM vContentAudits ORDER BY AuditID;
