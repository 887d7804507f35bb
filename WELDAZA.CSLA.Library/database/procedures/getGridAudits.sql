-- getGridAudits: every audit row, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vGridAudits ORDER BY AuditID;
