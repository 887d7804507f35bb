-- updateEntryAudit: updates one EntryAudit row.
UPDATE EntryAudits SET
  ContentID = @ContentID,
  DocID = @DocID,
  DTS = @DTS,
  UserID = @UserID,
  DeleteStatus = @DeleteStatus
WHERE AuditID = @AuditID;
