-- getImageAudit: one ImageAudit row by its key, with its counts and parent columns.
SELECT * FROM vImageAudits WHERE AuditID = @AuditID;
