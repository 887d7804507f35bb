-- addROFst: inserts one ROFst row; outputs @newROFstID, @newLastChanged.
INSERT INTO ROFsts (RODbID, ROLookup, Config, DTS, UserID)
VALUES (@RODbID, @ROLookup, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT ROFstID AS [@newROFstID], LastChanged AS [@newLastChanged] FROM ROFsts WHERE rowid = last_insert_rowid();
