-- addRoUsage: inserts one RoUsage row; outputs @newROUsageID, @newLastChanged.
INSERT INTO RoUsages (ContentID, ROID, Config, DTS, UserID, RODbID)
VALUES (@ContentID, @ROID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, @RODbID);
SELECT ROUsageID AS [@newROUsageID], LastChanged AS [@newLastChanged] FROM RoUsages WHERE rowid = last_insert_rowid();
