-- getGridAudit: one GridAudit row by its key, with its counts and parent columns.
SELECT * FROM vGridAudits WHERE AuditID = @AuditID;
