-- updateImageAudit: updates one ImageAudit row.
UPDATE ImageAudits SET
  ContentID = @ContentID,
  ImageType = @ImageType,
  FileName = @FileName,
  Data = @Data,
  Config = @Config,
  DTS = @DTS,
  UserID = @UserID,
  DeleteStatus = @DeleteStatus
WHERE AuditID = @AuditID;
