-- getItemAuditsByItemID: the rows whose ItemID is given, with their counts and parent columns.
SELECT * FROM vItemAudits WHERE ItemID = @ItemID ORDER BY AuditID DESC;
