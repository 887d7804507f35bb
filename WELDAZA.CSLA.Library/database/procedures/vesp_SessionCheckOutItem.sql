-- vesp_SessionCheckOutItem: records that an open session holds an object (@ItemType: CheckOutType); outputs @OwnerID.
SELECT CASE WHEN NOT EXISTS (SELECT 1 FROM Sessions WHERE SessionID = @SessionID AND DTSEnd IS NULL) THEN raiserror('The session is not open')
  END AS [@OwnerID];
INSERT INTO Owners (SessionID, OwnerType, OwnerItemID, DTSStart)
VALUES (@SessionID, @ItemType, @ItemID, strftime('%Y-%m-%d %H:%M:%f', 'now'));
SELECT OwnerID AS [@OwnerID] FROM Owners WHERE rowid = last_insert_rowid();
