-- getEntryAudits: every EntryAudits row, with its counts and parent columns.
SELECT * FROM vEntryAudits ORDER BY AuditID;
