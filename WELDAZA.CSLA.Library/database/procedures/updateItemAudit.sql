-- updateItemAudit: updates one ItemAudit row.
UPDATE ItemAudits SET
  ItemID = @ItemID,
  PreviousID = @PreviousID,
  ContentID = @ContentID,
  DTS = @DTS,
  UserID = @UserID,
  DeleteStatus = @DeleteStatus
WHERE AuditID = @AuditID;
