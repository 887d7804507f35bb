-- getEntryAudits: every audit row, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vEntryAudits ORDER BY AuditID;
