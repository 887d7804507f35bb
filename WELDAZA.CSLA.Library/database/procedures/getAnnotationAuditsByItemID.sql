-- getAnnotationAuditsByItemID: the audit rows whose ItemID is given, latest first, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vAnnotationAudits WHERE ItemID = @ItemID ORDER BY AuditID DESC;
