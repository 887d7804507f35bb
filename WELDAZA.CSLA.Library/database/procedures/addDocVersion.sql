-- addDocVersion: inserts one DocVersion row; outputs @newVersionID, @newLastChanged.
INSERT INTO DocVersions (FolderID, VersionType, Name, Title, ItemID, FormatID, Config, DTS, UserID)
VALUES (@FolderID, @VersionType, @Name, @Title, @ItemID, @FormatID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT VersionID AS [@newVersionID], LastChanged AS [@newLastChanged] FROM DocVersions WHERE rowid = last_insert_rowid();
