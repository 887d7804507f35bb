-- addPart: inserts one Part row; outputs @newLastChanged.
INSERT INTO Parts (ContentID, FromType, ItemID, DTS, UserID)
VALUES (@ContentID, @FromType, @ItemID, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT LastChanged AS [@newLastChanged] FROM Parts WHERE rowid = last_insert_rowid();
