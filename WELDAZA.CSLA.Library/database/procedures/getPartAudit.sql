-- getPartAudit: one audit row by its key, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vPartAudits WHERE AuditID = @AuditID;
