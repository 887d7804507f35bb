-- addAssociation: inserts one Association row; outputs @newAssociationID, @newLastChanged.
INSERT INTO Associations (VersionID, ROFstID, Config, DTS, UserID)
VALUES (@VersionID, @ROFstID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT AssociationID AS [@newAssociationID], LastChanged AS [@newLastChanged] FROM Associations WHERE rowid = last_insert_rowid();
