-- updateDocumentAudit: updates one DocumentAudit row.
UPDATE DocumentAudits SET
  DocID = @DocID,
  LibTitle = @LibTitle,
  DocContent = @DocContent,
  DocAscii = @DocAscii,
  Config = @Config,
  DTS = @DTS,
  UserID = @UserID,
  FileExtension = @FileExtension,
  DocPdf = @DocPdf,
  DeleteStatus = @DeleteStatus
WHERE AuditID = @AuditID;
