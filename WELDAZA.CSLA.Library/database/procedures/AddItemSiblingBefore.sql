-- AddItemSiblingBefore: a new item with a new content, placed right before the item @ItemID (taking its place as the first
-- item of its part or doc version when it was that); outputs @newItemID.
INSERT INTO Contents (Number, Text, Type, FormatID, Config, DTS, UserID)
VALUES (@Number, @Text, @Type, @FormatID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
INSERT INTO Items (PreviousID, ContentID, DTS, UserID)
VALUES ((SELECT PreviousID FROM Items WHERE ItemID = @ItemID), (SELECT MAX(ContentID) FROM Contents),
  IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT MAX(ItemID) AS [@newItemID] FROM Items;
UPDATE Items SET PreviousID = (SELECT MAX(ItemID) FROM Items) WHERE ItemID = @ItemID;
UPDATE Parts SET ItemID = (SELECT MAX(ItemID) FROM Items) WHERE ItemID = @ItemID;
UPDATE DocVersions SET ItemID = (SELECT MAX(ItemID) FROM Items) WHERE ItemID = @ItemID;
