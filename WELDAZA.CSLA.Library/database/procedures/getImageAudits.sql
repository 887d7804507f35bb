-- getImageAudits: every audit row, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vImageAudits ORDER BY AuditID;
