-- updateGridAudit: updates one GridAudit row.
UPDATE GridAudits SET
  ContentID = @ContentID,
  Data = @Data,
  Config = @Config,
  DTS = @DTS,
  UserID = @UserID,
  ContentAuditID = @ContentAuditID,
  DeleteStatus = @DeleteStatus
WHERE AuditID = @AuditID;
