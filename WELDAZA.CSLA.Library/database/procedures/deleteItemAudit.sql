-- deleteItemAudit: deletes one ItemAudit row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM ItemAudits WHERE AuditID = @AuditID;
