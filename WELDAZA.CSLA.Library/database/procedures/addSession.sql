-- addSession: inserts one Session row; outputs @newSessionID, @newLastChanged.
INSERT INTO Sessions (UserID, DTSDtart, DTSEnd, DTSActivity, MachineName, ProcessID, LastContentChange)
VALUES (@UserID, @DTSDtart, @DTSEnd, @DTSActivity, @MachineName, @ProcessID, @LastContentChange);
SELECT SessionID AS [@newSessionID], LastChanged AS [@newLastChanged] FROM Sessions WHERE rowid = last_insert_rowid();
