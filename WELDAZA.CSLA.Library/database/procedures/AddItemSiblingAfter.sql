-- AddItemSiblingAfter: a new item with a new content, placed right after the item @ItemID; outputs @newItemID.
INSERT INTO Contents (Number, Text, Type, FormatID, Config, DTS, UserID)
VALUES (@Number, @Text, @Type, @FormatID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
INSERT INTO Items (PreviousID, ContentID, DTS, UserID)
VALUES (@ItemID, (SELECT MAX(ContentID) FROM Contents), IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT MAX(ItemID) AS [@newItemID] FROM Items;
UPDATE Items SET PreviousID = (SELECT MAX(ItemID) FROM Items)
WHERE PreviousID = @ItemID AND ItemID <> (SELECT MAX(ItemID) FROM Items);
