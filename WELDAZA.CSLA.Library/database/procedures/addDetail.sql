-- addDetail: inserts one Detail row; outputs @newDetailID, @newLastChanged.
INSERT INTO Details (ContentID, ItemType, Text, Config, DTS, UserID)
VALUES (@ContentID, @ItemType, @Text, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT DetailID AS [@newDetailID], LastChanged AS [@newLastChanged] FROM Details WHERE rowid = last_insert_rowid();
