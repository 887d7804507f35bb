-- getAnnotationAudit: one AnnotationAudit row by its key, with its counts and parent columns.
SELECT * FROM vAnnotationAudits WHERE AuditID = @AuditID;
