-- addMembership: inserts one Membership row; outputs @newUGID, @newLastChanged.
INSERT INTO Memberships (UID, GID, StartDate, EndDate, Config, DTS, UsrID)
VALUES (@UID, @GID, @StartDate, @EndDate, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UsrID);
SELECT UGID AS [@newUGID], LastChanged AS [@newLastChanged] FROM Memberships WHERE rowid = last_insert_rowid();
