-- addRole: inserts one Role row; outputs @newRID, @newLastChanged.
INSERT INTO Roles (Name, Title, DTS, UsrID)
VALUES (@Name, @Title, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UsrID);
SELECT RID AS [@newRID], LastChanged AS [@newLastChanged] FROM Roles WHERE rowid = last_insert_rowid();
