-- addItem: inserts one Item row; outputs @newItemID, @newLastChanged.
INSERT INTO Items (PreviousID, ContentID, DTS, UserID)
VALUES (@PreviousID, @ContentID, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT ItemID AS [@newItemID], LastChanged AS [@newLastChanged] FROM Items WHERE rowid = last_insert_rowid();
