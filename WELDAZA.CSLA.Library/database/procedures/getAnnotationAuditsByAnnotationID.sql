-- getAnnotationAuditsByAnnotationID: the audit rows whose AnnotationID is given, latest first, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vAnnotationAudits WHERE AnnotationID = @AnnotationID ORDER BY AuditID DESC;
