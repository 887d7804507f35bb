-- deleteEntryAudit: deletes one EntryAudit row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM EntryAudits WHERE AuditID = @AuditID;
