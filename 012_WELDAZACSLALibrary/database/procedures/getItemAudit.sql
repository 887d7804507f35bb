-- getItemAudit: one ItemAudit row by its key, with its counts and parent columns.
SELECT * FROM vItemAudits WHERE AuditID = @AuditID;
