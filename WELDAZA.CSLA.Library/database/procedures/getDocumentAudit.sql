-- getDocumentAudit: one audit row by its key, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vDocumentAudits WHERE AuditID = @AuditID;
