-- getDocumentAudits: every audit row, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vDocumentAudits ORDER BY AuditID;
