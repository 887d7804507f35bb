-- getContentAuditsByContentID: the audit rows whose ContentID is given, latest first, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vContentAudits WHERE ContentID = @ContentID ORDER BY AuditID DESC;
