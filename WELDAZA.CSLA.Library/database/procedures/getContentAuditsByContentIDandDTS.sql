-- getContentAuditsByContentIDandDTS: the audit rows of a content kept since a date, latest first.
SELECT * FROM vContentAudits WHERE ContentID = @ContentID AND DTS >= IFNULL(@DTS, '1753-01-01') ORDER BY AuditID DESC;
