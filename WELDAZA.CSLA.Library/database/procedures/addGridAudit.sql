-- addGridAudit: inserts one GridAudit row; outputs @newAuditID.
INSERT INTO GridAudits (AuditID, ContentID, Data, Config, DTS, UserID, ContentAuditID, DeleteStatus)
VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM GridAudits), @ContentID, @Data, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, @ContentAuditID, IFNULL(@DeleteStatus, 0));
SELECT AuditID AS [@newAuditID] FROM GridAudits WHERE rowid = last_insert_rowid();
