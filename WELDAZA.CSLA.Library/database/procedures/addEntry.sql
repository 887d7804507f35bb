-- addEntry: inserts one Entry row; outputs @newLastChanged.
INSERT INTO Entries (ContentID, DocID, DTS, UserID)
VALUES (@ContentID, @DocID, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT LastChanged AS [@newLastChanged] FROM Entries WHERE rowid = last_insert_rowid();
