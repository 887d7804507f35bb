-- addImage: inserts one Image row; outputs @newLastChanged.
INSERT INTO Images (ContentID, ImageType, FileName, Data, Config, DTS, UserID)
VALUES (@ContentID, @ImageType, @FileName, @Data, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT LastChanged AS [@newLastChanged] FROM Images WHERE rowid = last_insert_rowid();
