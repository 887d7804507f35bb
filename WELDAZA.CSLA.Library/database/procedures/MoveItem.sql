-- MoveItem: moves an item to place @Index (0: first) among its siblings.
DELETE FROM MoveWork;
WITH RECURSIVE back(ItemID, PreviousID) AS (
  SELECT ItemID, PreviousID FROM Items WHERE ItemID = @ItemID
  UNION ALL SELECT i.ItemID, i.PreviousID FROM back b JOIN Items i ON i.ItemID = b.PreviousID
)
INSERT INTO MoveWork (ItemID, Head) SELECT @ItemID, (SELECT ItemID FROM back WHERE PreviousID IS NULL);
UPDATE MoveWork SET NewHead = CASE WHEN Head = ItemID THEN (SELECT n.ItemID FROM Items n WHERE n.PreviousID = @ItemID) ELSE Head END;
UPDATE Parts SET ItemID = (SELECT NewHead FROM MoveWork) WHERE ItemID = @ItemID AND (SELECT NewHead FROM MoveWork) IS NOT NULL;
UPDATE DocVersions SET ItemID = (SELECT NewHead FROM MoveWork) WHERE ItemID = @ItemID AND (SELECT NewHead FROM MoveWork) IS NOT NULL;
UPDATE Items SET PreviousID = (SELECT PreviousID FROM Items WHERE ItemID = @ItemID) WHERE PreviousID = @ItemID;
UPDATE Items SET PreviousID = NULL, DTS = IFNULL(@DTS, DTS), UserID = IFNULL(@UserID, UserID) WHERE ItemID = @ItemID;
WITH RECURSIVE chain(ItemID, Ordinal) AS (
  SELECT NewHead, 0 FROM MoveWork WHERE NewHead IS NOT NULL
  UNION ALL SELECT n.ItemID, c.Ordinal + 1 FROM chain c JOIN Items n ON n.PreviousID = c.ItemID WHERE n.ItemID <> @ItemID
)
UPDATE MoveWork SET Target = (SELECT ItemID FROM chain WHERE Ordinal < @Index ORDER BY Ordinal DESC LIMIT 1);
UPDATE Items SET PreviousID = @ItemID
WHERE ItemID = (SELECT NewHead FROM MoveWork) AND (SELECT Target FROM MoveWork) IS NULL;
UPDATE Parts SET ItemID = @ItemID WHERE ItemID = (SELECT NewHead FROM MoveWork) AND (SELECT Target FROM MoveWork) IS NULL;
UPDATE DocVersions SET ItemID = @ItemID WHERE ItemID = (SELECT NewHead FROM MoveWork) AND (SELECT Target FROM MoveWork) IS NULL;
UPDATE Items SET PreviousID = @ItemID WHERE PreviousID = (SELECT Target FROM MoveWork) AND ItemID <> @ItemID;
UPDATE Items SET PreviousID = (SELECT Target FROM MoveWork) WHERE ItemID = @ItemID;
