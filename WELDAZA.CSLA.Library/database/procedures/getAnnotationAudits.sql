-- getAnnotationAudits: every audit row, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vAnnotationAudits ORDER BY AuditID;
