-- updateContentAudit: updates one ContentAudit row.
UPDATE ContentAudits SET
  ContentID = @ContentID,
  Number = @Number,
  Text = @Text,
  Type = @Type,
  FormatID = @FormatID,
  Config = @Config,
  DTS = @DTS,
  UserID = @UserID,
  DeleteStatus = @DeleteStatus
WHERE AuditID = @AuditID;
