-- updateAnnotationAudit: updates one AnnotationAudit row.
UPDATE AnnotationAudits SET
  AnnotationID = @AnnotationID,
  ItemID = @ItemID,
  TypeID = @TypeID,
  RtfText = @RtfText,
  SearchText = @SearchText,
  Config = @Config,
  DTS = @DTS,
  UserID = @UserID,
  DeleteStatus = @DeleteStatus
WHERE AuditID = @AuditID;
