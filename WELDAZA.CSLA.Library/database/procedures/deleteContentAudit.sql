-- deleteContentAudit: deletes one ContentAudit row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM ContentAudits WHERE AuditID = @AuditID;
