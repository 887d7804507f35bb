-- addPermission: inserts one Permission row; outputs @newPID, @newLastChanged.
INSERT INTO Permissions (RID, PermLevel, VersionType, PermValue, PermAD, StartDate, EndDate, Config, DTS, UsrID)
VALUES (@RID, @PermLevel, @VersionType, @PermValue, @PermAD, @StartDate, @EndDate, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UsrID);
SELECT PID AS [@newPID], LastChanged AS [@newLastChanged] FROM Permissions WHERE rowid = last_insert_rowid();
