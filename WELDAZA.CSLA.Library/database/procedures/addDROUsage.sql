-- addDROUsage: inserts one DROUsage row; outputs @newDROUsageID, @newLastChanged.
INSERT INTO DROUsages (DocID, ROID, Config, DTS, UserID, RODbID)
VALUES (@DocID, @ROID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, @RODbID);
SELECT DROUsageID AS [@newDROUsageID], LastChanged AS [@newLastChanged] FROM DROUsages WHERE rowid = last_insert_rowid();
