-- getImageAuditsByContentID: the rows whose ContentID is given, with their counts and parent columns.
SELECT * FROM vImageAudits WHERE ContentID = @ContentID ORDER BY AuditID DESC;
