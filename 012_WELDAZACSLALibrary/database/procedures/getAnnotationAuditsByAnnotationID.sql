-- getAnnotationAuditsByAnnotationID: the rows whose AnnotationID is given, with their counts and parent columns.
SELECT * FROM vAnnotationAudits WHERE AnnotationID = @AnnotationID ORDER BY AuditID DESC;
