-- getEntryAudit: one EntryAudit row by its key, with its counts and parent columns.
SELECT * FROM vEntryAudits WHERE AuditID = @AuditID;
