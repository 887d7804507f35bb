-- addContentAudit: inserts one ContentAudit row; outputs @newAuditID.
INSERT INTO ContentAudits (AuditID, ContentID, Number, Text, Type, FormatID, Config, DTS, UserID, DeleteStatus)
VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ContentAudits), @ContentID, @Number, @Text, @Type, @FormatID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, IFNULL(@DeleteStatus, 0));
SELECT AuditID AS [@newAuditID] FROM ContentAudits WHERE rowid = last_insert_rowid();
