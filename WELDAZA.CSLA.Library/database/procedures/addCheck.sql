-- addCheck: inserts one Check row; outputs @newCheckID, @newLastChanged.
INSERT INTO Checks (RevisionID, StageID, ConsistencyChecks, DTS, UserID)
VALUES (@RevisionID, @StageID, @ConsistencyChecks, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT CheckID AS [@newCheckID], LastChanged AS [@newLastChanged] FROM Checks WHERE rowid = last_insert_rowid();
