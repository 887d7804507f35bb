-- getDocumentAuditsByDocID: the audit rows whose DocID is given, latest first, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vDocumentAudits WHERE DocID = @DocID ORDER BY AuditID DESC;
