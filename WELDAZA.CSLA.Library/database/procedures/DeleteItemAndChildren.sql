-- DeleteItemAndChildren: deletes an item with every item below it and their contents (and what belongs to them, and the
-- transitions that point to them); the item after it takes its place. All the audit rows it writes share one DeleteStatus.
UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1, CurrentDeleteID = LastDeleteID + 1;
DELETE FROM DeleteMap;
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT @ItemID, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
INSERT INTO DeleteMap (ItemID, ContentID) SELECT s.ItemID, i.ContentID FROM sub s JOIN Items i ON i.ItemID = s.ItemID;
UPDATE Parts SET ItemID = (SELECT n.ItemID FROM Items n WHERE n.PreviousID = @ItemID), DTS = strftime('%Y-%m-%d %H:%M:%f', 'now'), UserID = @UserID
WHERE ItemID = @ItemID AND EXISTS (SELECT 1 FROM Items n WHERE n.PreviousID = @ItemID);
DELETE FROM Parts WHERE ItemID = @ItemID;
UPDATE DocVersions SET ItemID = (SELECT n.ItemID FROM Items n WHERE n.PreviousID = @ItemID) WHERE ItemID = @ItemID;
UPDATE Items SET PreviousID = (SELECT PreviousID FROM Items WHERE ItemID = @ItemID) WHERE PreviousID = @ItemID;
DELETE FROM Transitions WHERE ToID IN (SELECT ItemID FROM DeleteMap) OR RangeID IN (SELECT ItemID FROM DeleteMap);
DELETE FROM Parts WHERE ContentID IN (SELECT ContentID FROM DeleteMap);
DELETE FROM Items WHERE ItemID IN (SELECT ItemID FROM DeleteMap);
DELETE FROM Contents WHERE ContentID IN (SELECT ContentID FROM DeleteMap)
  AND NOT EXISTS (SELECT 1 FROM Items i WHERE i.ContentID = Contents.ContentID);
UPDATE DatabaseInfo SET CurrentDeleteID = NULL;
