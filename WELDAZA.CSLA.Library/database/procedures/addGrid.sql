-- addGrid: inserts one Grid row; outputs @newLastChanged.
INSERT INTO Grids (ContentID, Data, Config, DTS, UserID)
VALUES (@ContentID, @Data, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT LastChanged AS [@newLastChanged] FROM Grids WHERE rowid = last_insert_rowid();
