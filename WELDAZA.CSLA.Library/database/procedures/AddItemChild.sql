-- AddItemChild: a new item with a new content, made the first item of the part @FromType of the item @ItemID (the part's
-- former first item follows it); outputs @newItemID.
INSERT INTO Contents (Number, Text, Type, FormatID, Config, DTS, UserID)
VALUES (@Number, @Text, @Type, @FormatID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
INSERT INTO Items (PreviousID, ContentID, DTS, UserID)
VALUES (NULL, (SELECT MAX(ContentID) FROM Contents), IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT MAX(ItemID) AS [@newItemID] FROM Items;
UPDATE Items SET PreviousID = (SELECT MAX(ItemID) FROM Items)
WHERE ItemID = (SELECT p.ItemID FROM Parts p JOIN Items par ON par.ContentID = p.ContentID WHERE par.ItemID = @ItemID AND p.FromType = @FromType);
UPDATE Parts SET ItemID = (SELECT MAX(ItemID) FROM Items), DTS = IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), UserID = @UserID
WHERE ContentID = (SELECT ContentID FROM Items WHERE ItemID = @ItemID) AND FromType = @FromType;
INSERT INTO Parts (ContentID, FromType, ItemID, DTS, UserID)
SELECT par.ContentID, @FromType, (SELECT MAX(ItemID) FROM Items), IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID
FROM Items par WHERE par.ItemID = @ItemID
  AND NOT EXISTS (SELECT 1 FROM Parts p WHERE p.ContentID = par.ContentID AND p.FromType = @FromType);
