-- getDocumentAuditsByDocID: the rows whose DocID is given, with their counts and parent columns.
SELECT * FROM vDocumentAudits WHERE DocID = @DocID ORDER BY AuditID DESC;
