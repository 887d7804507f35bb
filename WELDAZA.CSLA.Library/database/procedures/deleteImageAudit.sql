-- deleteImageAudit: deletes one ImageAudit row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM ImageAudits WHERE AuditID = @AuditID;
