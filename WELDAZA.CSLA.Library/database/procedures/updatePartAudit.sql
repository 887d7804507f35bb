-- updatePartAudit: updates one PartAudit row.
UPDATE PartAudits SET
  ContentID = @ContentID,
  FromType = @FromType,
  ItemID = @ItemID,
  DTS = @DTS,
  UserID = @UserID,
  DeleteStatus = @DeleteStatus
WHERE AuditID = @AuditID;
