-- getContentAudits: every audit row, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vContentAudits ORDER BY AuditID;
