-- getContentAudit: one ContentAudit row by its key, with its counts and parent columns.
SELECT * FROM vContentAudits WHERE AuditID = @AuditID;
