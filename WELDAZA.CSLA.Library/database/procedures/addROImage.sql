-- addROImage: inserts one ROImage row; outputs @newImageID, @newLastChanged.
INSERT INTO ROImages (RODbID, FileName, Content, Config, DTS, UserID)
VALUES (@RODbID, @FileName, @Content, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT ImageID AS [@newImageID], LastChanged AS [@newLastChanged] FROM ROImages WHERE rowid = last_insert_rowid();
