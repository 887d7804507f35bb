-- getPartAudit: one PartAudit row by its key, with its counts and parent columns.
SELECT * FROM vPartAudits WHERE AuditID = @AuditID;
