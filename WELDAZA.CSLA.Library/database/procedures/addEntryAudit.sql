-- addEntryAudit: inserts one EntryAudit row; outputs @newAuditID.
INSERT INTO EntryAudits (AuditID, ContentID, DocID, DTS, UserID, DeleteStatus)
VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM EntryAudits), @ContentID, @DocID, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, IFNULL(@DeleteStatus, 0));
SELECT AuditID AS [@newAuditID] FROM EntryAudits WHERE rowid = last_insert_rowid();
