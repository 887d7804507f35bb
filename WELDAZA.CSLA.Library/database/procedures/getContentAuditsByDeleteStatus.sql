-- getContentAuditsByDeleteStatus: the audit rows that one delete wrote.
SELECT * FROM vContentAudits WHERE DeleteStatus = @DeleteStatus ORDER BY AuditID;
