-- getAnnotationAuditsByItemID: the rows whose ItemID is given, with their counts and parent columns.
SELECT * FROM vAnnotationAudits WHERE ItemID = @ItemID ORDER BY AuditID DESC;
