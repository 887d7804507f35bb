-- addDocumentAudit: inserts one DocumentAudit row; outputs @newAuditID.
INSERT INTO DocumentAudits (AuditID, DocID, LibTitle, DocContent, DocAscii, Config, DTS, UserID, FileExtension, DocPdf, DeleteStatus)
VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM DocumentAudits), @DocID, @LibTitle, @DocContent, @DocAscii, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, @FileExtension, @DocPdf, IFNULL(@DeleteStatus, 0));
SELECT AuditID AS [@newAuditID] FROM DocumentAudits WHERE rowid = last_insert_rowid();
