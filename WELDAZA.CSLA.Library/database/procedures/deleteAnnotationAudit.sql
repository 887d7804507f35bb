-- deleteAnnotationAudit: deletes one AnnotationAudit row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM AnnotationAudits WHERE AuditID = @AuditID;
