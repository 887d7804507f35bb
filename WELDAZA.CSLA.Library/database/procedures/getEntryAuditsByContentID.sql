-- getEntryAuditsByContentID: the audit rows whose ContentID is given, latest first, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vEntryAudits WHERE ContentID = @ContentID ORDER BY AuditID DESC;
