-- getPartAudits: every PartAudits row, with its counts and parent columns.
SELECT * FROM vPartAudits ORDER BY AuditID;
