-- getDocumentAudit: one DocumentAudit row by its key, with its counts and parent columns.
SELECT * FROM vDocumentAudits WHERE AuditID = @AuditID;
