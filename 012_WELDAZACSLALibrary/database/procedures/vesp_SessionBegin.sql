-- vesp_SessionBegin: opens a session for a user on a machine; its LastContentChange is the database's row version now.
INSERT INTO Sessions (UserID, DTSDtart, DTSActivity, MachineName, ProcessID, LastContentChange)
VALUES (@UserID, strftime('%Y-%m-%d %H:%M:%f', 'now'), strftime('%Y-%m-%d %H:%M:%f', 'now'), @MachineName, @ProcessID,
  (SELECT Value FROM __RowVersion));
SELECT * FROM vSessions WHERE SessionID = last_insert_rowid();
