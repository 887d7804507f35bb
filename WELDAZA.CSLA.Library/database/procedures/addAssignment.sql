-- addAssignment: inserts one Assignment row; outputs @newAID, @newLastChanged.
INSERT INTO Assignments (GID, RID, FolderID, StartDate, EndDate, DTS, UsrID)
VALUES (@GID, @RID, @FolderID, @StartDate, @EndDate, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UsrID);
SELECT AID AS [@newAID], LastChanged AS [@newLastChanged] FROM Assignments WHERE rowid = last_insert_rowid();
