-- addConnection: inserts one Connection row; outputs @newDBID, @newLastChanged.
INSERT INTO Connections (Name, Title, ConnectionString, ServerType, Config, DTS, UsrID)
VALUES (@Name, @Title, @ConnectionString, @ServerType, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UsrID);
SELECT DBID AS [@newDBID], LastChanged AS [@newLastChanged] FROM Connections WHERE rowid = last_insert_rowid();
