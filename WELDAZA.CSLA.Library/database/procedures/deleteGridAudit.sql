-- deleteGridAudit: deletes one GridAudit row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM GridAudits WHERE AuditID = @AuditID;
