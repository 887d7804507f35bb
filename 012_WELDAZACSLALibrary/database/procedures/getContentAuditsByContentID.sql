-- getContentAuditsByContentID: the rows whose ContentID is given, with their counts and parent columns.
SELECT * FROM vContentAudits WHERE ContentID = @ContentID ORDER BY AuditID DESC;
