-- getItemAudits: every audit row, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vItemAudits ORDER BY AuditID;
