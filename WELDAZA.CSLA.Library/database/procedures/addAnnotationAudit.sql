-- addAnnotationAudit: inserts one AnnotationAudit row; outputs @newAuditID.
INSERT INTO AnnotationAudits (AuditID, AnnotationID, ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID, DeleteStatus)
VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM AnnotationAudits), @AnnotationID, @ItemID, @TypeID, @RtfText, @SearchText, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, IFNULL(@DeleteStatus, 0));
SELECT AuditID AS [@newAuditID] FROM AnnotationAudits WHERE rowid = last_insert_rowid();
