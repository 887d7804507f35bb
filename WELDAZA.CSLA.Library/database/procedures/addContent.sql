-- addContent: inserts one Content row; outputs @newContentID, @newLastChanged.
INSERT INTO Contents (Number, Text, Type, FormatID, Config, DTS, UserID)
VALUES (@Number, @Text, @Type, @FormatID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT ContentID AS [@newContentID], LastChanged AS [@newLastChanged] FROM Contents WHERE rowid = last_insert_rowid();
