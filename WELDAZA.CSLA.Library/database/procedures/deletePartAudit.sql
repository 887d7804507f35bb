-- deletePartAudit: deletes one PartAudit row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM PartAudits WHERE AuditID = @AuditID;
