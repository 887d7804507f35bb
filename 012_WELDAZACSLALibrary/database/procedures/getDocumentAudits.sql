-- getDocumentAudits: every DocumentAudits row, with its counts and parent columns.
SELECT * FROM vDocumentAudits ORDER BY AuditID;
