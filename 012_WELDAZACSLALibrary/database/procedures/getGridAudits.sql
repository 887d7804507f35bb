-- getGridAudits: every GridAudits row, with its counts and parent columns.
SELECT * FROM vGridAudits ORDER BY AuditID;
