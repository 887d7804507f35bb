-- addRODb: inserts one RODb row; outputs @newRODbID, @newLastChanged.
INSERT INTO RODbs (ROName, FolderPath, DBConnectionString, Config, DTS, UserID)
VALUES (@ROName, @FolderPath, @DBConnectionString, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT RODbID AS [@newRODbID], LastChanged AS [@newLastChanged] FROM RODbs WHERE rowid = last_insert_rowid();
