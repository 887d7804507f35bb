-- addRevision: inserts one Revision row; outputs @newRevisionID, @newLastChanged.
INSERT INTO Revisions (ItemID, TypeID, RevisionNumber, RevisionDate, Notes, Config, DTS, UserID)
VALUES (@ItemID, @TypeID, @RevisionNumber, @RevisionDate, @Notes, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT RevisionID AS [@newRevisionID], LastChanged AS [@newLastChanged] FROM Revisions WHERE rowid = last_insert_rowid();
