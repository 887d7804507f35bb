-- addFormat: inserts one Format row; outputs @newFormatID, @newLastChanged.
INSERT INTO Formats (ParentID, Name, Description, Data, GenMac, DTS, UserID)
VALUES (@ParentID, @Name, @Description, @Data, @GenMac, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT FormatID AS [@newFormatID], LastChanged AS [@newLastChanged] FROM Formats WHERE rowid = last_insert_rowid();
