-- addDocument: inserts one Document row; outputs @newDocID, @newLastChanged.
INSERT INTO Documents (LibTitle, DocContent, DocAscii, Config, DTS, UserID, FileExtension)
VALUES (@LibTitle, @DocContent, @DocAscii, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID, @FileExtension);
SELECT DocID AS [@newDocID], LastChanged AS [@newLastChanged] FROM Documents WHERE rowid = last_insert_rowid();
