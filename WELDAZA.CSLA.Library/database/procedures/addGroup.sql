-- addGroup: inserts one Group row; outputs @newGID, @newLastChanged.
INSERT INTO Groups (GroupName, GroupType, Config, DTS, UsrID)
VALUES (@GroupName, @GroupType, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UsrID);
SELECT GID AS [@newGID], LastChanged AS [@newLastChanged] FROM Groups WHERE rowid = last_insert_rowid();
