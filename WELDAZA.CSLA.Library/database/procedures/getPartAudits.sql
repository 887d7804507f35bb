-- getPartAudits: every audit row, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vPartAudits ORDER BY AuditID;
