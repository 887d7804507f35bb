-- deleteDocumentAudit: deletes one DocumentAudit row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM DocumentAudits WHERE AuditID = @AuditID;
