-- RestoreDeletedItem: brings back an item deleted by the delete @DeleteID, with what that delete removed below it (contents,
-- items, parts, grids, images, entries, annotations, from their audit rows). With @Level 2 it goes back to its former place
-- when that is still there; with @Level 0 (it stood before @CurrentID) right before the item @CurrentID; otherwise right after it.
DELETE FROM MoveWork;
INSERT INTO MoveWork (ItemID, Head, NewHead, Target)
SELECT a.ItemID, p.ContentID, p.FromType,
  CASE WHEN @Level = 0 THEN (SELECT PreviousID FROM Items WHERE ItemID = @CurrentID)
    WHEN @Level = 2 AND a.PreviousID IN (SELECT ItemID FROM Items) THEN a.PreviousID
    WHEN @Level = 2 AND a.PreviousID IS NULL AND p.ContentID IS NOT NULL THEN NULL ELSE @CurrentID END
FROM ItemAudits a
LEFT JOIN PartAudits p ON p.AuditID = (SELECT MAX(x.AuditID) FROM PartAudits x WHERE x.ItemID = a.ItemID
  AND x.ContentID IN (SELECT ContentID FROM Contents))
WHERE a.ItemID = @ItemID AND a.DeleteStatus = @DeleteID;
UPDATE DatabaseInfo SET ChangeManager = ChangeManager
WHERE CASE WHEN NOT EXISTS (SELECT 1 FROM MoveWork) THEN raiserror('The deleted item was not found') ELSE 1 END;
INSERT INTO Contents (ContentID, Number, Text, Type, FormatID, Config, DTS, UserID)
SELECT a.ContentID, a.Number, a.Text, a.Type, a.FormatID, a.Config, a.DTS, a.UserID FROM ContentAudits a
WHERE a.DeleteStatus = @DeleteID AND a.AuditID = (SELECT MAX(b.AuditID) FROM ContentAudits b WHERE b.ContentID = a.ContentID AND b.DeleteStatus = @DeleteID)
  AND NOT EXISTS (SELECT 1 FROM Contents c WHERE c.ContentID = a.ContentID);
INSERT INTO Items (ItemID, PreviousID, ContentID, DTS, UserID)
SELECT a.ItemID, CASE WHEN a.ItemID = @ItemID THEN (SELECT Target FROM MoveWork) ELSE a.PreviousID END, a.ContentID, a.DTS, a.UserID
FROM ItemAudits a WHERE a.DeleteStatus = @DeleteID AND NOT EXISTS (SELECT 1 FROM Items i WHERE i.ItemID = a.ItemID);
UPDATE Items SET PreviousID = @ItemID
WHERE (SELECT Target FROM MoveWork) IS NULL
  AND ItemID = (SELECT p.ItemID FROM Parts p, MoveWork w WHERE p.ContentID = w.Head AND p.FromType = w.NewHead);
UPDATE Parts SET ItemID = @ItemID
WHERE (SELECT Target FROM MoveWork) IS NULL AND ContentID = (SELECT Head FROM MoveWork) AND FromType = (SELECT NewHead FROM MoveWork);
INSERT INTO Parts (ContentID, FromType, ItemID, DTS, UserID)
SELECT w.Head, w.NewHead, @ItemID, strftime('%Y-%m-%d %H:%M:%f', 'now'), (SELECT UserID FROM Items WHERE ItemID = @ItemID)
FROM MoveWork w WHERE w.Target IS NULL AND w.Head IS NOT NULL
  AND NOT EXISTS (SELECT 1 FROM Parts p WHERE p.ContentID = w.Head AND p.FromType = w.NewHead);
UPDATE Items SET PreviousID = @ItemID
WHERE (SELECT Target FROM MoveWork) IS NOT NULL AND PreviousID = (SELECT Target FROM MoveWork) AND ItemID <> @ItemID
  AND ItemID NOT IN (SELECT ItemID FROM ItemAudits WHERE DeleteStatus = @DeleteID);
INSERT INTO Parts (ContentID, FromType, ItemID, DTS, UserID)
SELECT a.ContentID, a.FromType, a.ItemID, a.DTS, a.UserID FROM PartAudits a
WHERE a.DeleteStatus = @DeleteID AND a.ItemID IN (SELECT ItemID FROM Items) AND a.ContentID IN (SELECT ContentID FROM Contents)
  AND NOT EXISTS (SELECT 1 FROM Parts p WHERE p.ContentID = a.ContentID AND p.FromType = a.FromType);
INSERT INTO Grids (ContentID, Data, Config, DTS, UserID)
SELECT a.ContentID, a.Data, a.Config, a.DTS, a.UserID FROM GridAudits a
WHERE a.DeleteStatus = @DeleteID AND a.ContentID IN (SELECT ContentID FROM Contents) AND a.ContentID NOT IN (SELECT ContentID FROM Grids);
INSERT INTO Images (ContentID, ImageType, FileName, Data, Config, DTS, UserID)
SELECT a.ContentID, a.ImageType, a.FileName, a.Data, a.Config, a.DTS, a.UserID FROM ImageAudits a
WHERE a.DeleteStatus = @DeleteID AND a.ContentID IN (SELECT ContentID FROM Contents) AND a.ContentID NOT IN (SELECT ContentID FROM Images);
INSERT INTO Entries (ContentID, DocID, DTS, UserID)
SELECT a.ContentID, a.DocID, a.DTS, a.UserID FROM EntryAudits a
WHERE a.DeleteStatus = @DeleteID AND a.ContentID IN (SELECT ContentID FROM Contents) AND a.ContentID NOT IN (SELECT ContentID FROM Entries)
  AND a.DocID IN (SELECT DocID FROM Documents);
INSERT INTO Annotations (AnnotationID, ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID)
SELECT a.AnnotationID, a.ItemID, a.TypeID, a.RtfText, a.SearchText, a.Config, a.DTS, a.UserID FROM AnnotationAudits a
WHERE a.DeleteStatus = @DeleteID AND a.ItemID IN (SELECT ItemID FROM Items) AND a.AnnotationID NOT IN (SELECT AnnotationID FROM Annotations)
  AND a.TypeID IN (SELECT TypeID FROM AnnotationTypes);
