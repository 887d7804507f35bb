-- addPartAudit: inserts one PartAudit row; outputs @newAuditID.
INSERT INTO PartAudits (AuditID, ContentID, FromType, ItemID, DTS, UserID, DeleteStatus)
VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM PartAudits), @ContentID, @FromType, @ItemID, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, IFNULL(@DeleteStatus, 0));
SELECT AuditID AS [@newAuditID] FROM PartAudits WHERE rowid = last_insert_rowid();
