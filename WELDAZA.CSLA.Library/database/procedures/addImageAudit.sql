-- addImageAudit: inserts one ImageAudit row; outputs @newAuditID.
INSERT INTO ImageAudits (AuditID, ContentID, ImageType, FileName, Data, Config, DTS, UserID, DeleteStatus)
VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ImageAudits), @ContentID, @ImageType, @FileName, @Data, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, IFNULL(@DeleteStatus, 0));
SELECT AuditID AS [@newAuditID] FROM ImageAudits WHERE rowid = last_insert_rowid();
