-- PasteItemSibling: copies a step (@StartItemID, with everything below it, as PasteDocVersionChild copies a procedure) and
-- puts the copy before (@Before = 1) or after the item @ItemID; outputs @NewItemID, the copy.
SELECT CASE WHEN NOT EXISTS (SELECT 1 FROM Items WHERE ItemID = @ItemID) THEN raiserror('This current step has been deleted in another session')
  WHEN NOT EXISTS (SELECT 1 FROM Items WHERE ItemID = @StartItemID) THEN raiserror('The copied step has been deleted in another session')
  ELSE @ItemID END AS [@ItemID];
DELETE FROM PasteMap;
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT @StartItemID, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
INSERT INTO PasteMap (Seq, OldItemID, OldContentID, IsRoot)
SELECT row_number() OVER (ORDER BY s.ItemID), s.ItemID, i.ContentID, s.Level = 0 FROM sub s JOIN Items i ON i.ItemID = s.ItemID;
-- new ids follow the highest ever given (as SQL Server's identity does), so no id of a deleted item comes back
UPDATE PasteMap SET NewContentID = (SELECT MAX(IFNULL(MAX(ContentID), 0), IFNULL((SELECT seq FROM sqlite_sequence WHERE name = 'Contents'), 0)) FROM Contents) + Seq,
  NewItemID = (SELECT MAX(IFNULL(MAX(ItemID), 0), IFNULL((SELECT seq FROM sqlite_sequence WHERE name = 'Items'), 0)) FROM Items) + Seq;
INSERT INTO Contents (ContentID, Number, Text, Type, FormatID, Config, DTS, UserID)
SELECT m.NewContentID, c.Number, c.Text, c.Type, c.FormatID, c.Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID
FROM PasteMap m JOIN Contents c ON c.ContentID = m.OldContentID ORDER BY m.Seq;
INSERT INTO Items (ItemID, PreviousID, ContentID, DTS, UserID)
SELECT m.NewItemID,
  CASE WHEN m.IsRoot THEN (CASE WHEN IFNULL(@Before, 0) = 0 THEN @ItemID ELSE (SELECT PreviousID FROM Items WHERE ItemID = @ItemID) END)
    ELSE (SELECT pm.NewItemID FROM PasteMap pm WHERE pm.OldItemID = i.PreviousID) END,
  m.NewContentID, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID
FROM PasteMap m JOIN Items i ON i.ItemID = m.OldItemID ORDER BY m.Seq;
UPDATE Items SET PreviousID = (SELECT NewItemID FROM PasteMap WHERE IsRoot)
WHERE IFNULL(@Before, 0) = 0 AND PreviousID = @ItemID AND ItemID <> (SELECT NewItemID FROM PasteMap WHERE IsRoot);
UPDATE Parts SET ItemID = (SELECT NewItemID FROM PasteMap WHERE IsRoot) WHERE IFNULL(@Before, 0) = 1 AND ItemID = @ItemID;
UPDATE Items SET PreviousID = (SELECT NewItemID FROM PasteMap WHERE IsRoot) WHERE IFNULL(@Before, 0) = 1 AND ItemID = @ItemID;
INSERT INTO Parts (ContentID, FromType, ItemID, DTS, UserID)
SELECT mc.NewContentID, p.FromType, mi.NewItemID, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID
FROM Parts p JOIN PasteMap mc ON mc.OldContentID = p.ContentID JOIN PasteMap mi ON mi.OldItemID = p.ItemID;
INSERT INTO RoUsages (ContentID, ROID, Config, DTS, UserID, RODbID)
SELECT m.NewContentID, u.ROID, u.Config, u.DTS, @UserID, u.RODbID FROM RoUsages u JOIN PasteMap m ON m.OldContentID = u.ContentID;
INSERT INTO Grids (ContentID, Data, Config, DTS, UserID)
SELECT m.NewContentID, g.Data, g.Config, g.DTS, @UserID FROM Grids g JOIN PasteMap m ON m.OldContentID = g.ContentID;
INSERT INTO Images (ContentID, ImageType, FileName, Data, Config, DTS, UserID)
SELECT m.NewContentID, g.ImageType, g.FileName, g.Data, g.Config, g.DTS, @UserID FROM Images g JOIN PasteMap m ON m.OldContentID = g.ContentID;
INSERT INTO Details (ContentID, ItemType, Text, Config, DTS, UserID)
SELECT m.NewContentID, d.ItemType, d.Text, d.Config, d.DTS, @UserID FROM Details d JOIN PasteMap m ON m.OldContentID = d.ContentID;
INSERT INTO Entries (ContentID, DocID, DTS, UserID)
SELECT m.NewContentID, e.DocID, e.DTS, @UserID FROM Entries e JOIN PasteMap m ON m.OldContentID = e.ContentID;
INSERT INTO Transitions (FromID, ToID, RangeID, IsRange, TranType, Config, DTS, UserID)
SELECT m.NewContentID, IFNULL((SELECT t.NewItemID FROM PasteMap t WHERE t.OldItemID = x.ToID), x.ToID),
  IFNULL((SELECT r.NewItemID FROM PasteMap r WHERE r.OldItemID = x.RangeID), x.RangeID), x.IsRange, x.TranType, x.Config, x.DTS, @UserID
FROM Transitions x JOIN PasteMap m ON m.OldContentID = x.FromID;
SELECT NewItemID AS [@NewItemID] FROM PasteMap WHERE IsRoot;
