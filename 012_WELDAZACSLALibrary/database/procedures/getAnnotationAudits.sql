-- getAnnotationAudits: every AnnotationAudits row, with its counts and parent columns.
SELECT * FROM vAnnotationAudits ORDER BY AuditID;
