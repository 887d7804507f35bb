-- getGridAuditsByContentID: the audit rows whose ContentID is given, latest first, with ActionWhat (Added, Changed, Deleted) and ActionWhen.
SELECT * FROM vGridAudits WHERE ContentID = @ContentID ORDER BY AuditID DESC;
