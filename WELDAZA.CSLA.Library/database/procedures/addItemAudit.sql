-- addItemAudit: inserts one ItemAudit row; outputs @newAuditID.
INSERT INTO ItemAudits (AuditID, ItemID, PreviousID, ContentID, DTS, UserID, DeleteStatus)
VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ItemAudits), @ItemID, @PreviousID, @ContentID, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, IFNULL(@DeleteStatus, 0));
SELECT AuditID AS [@newAuditID] FROM ItemAudits WHERE rowid = last_insert_rowid();
