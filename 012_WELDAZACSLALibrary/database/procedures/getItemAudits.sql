-- getItemAudits: every ItemAudits row, with its counts and parent columns.
SELECT * FROM vItemAudits ORDER BY AuditID;
