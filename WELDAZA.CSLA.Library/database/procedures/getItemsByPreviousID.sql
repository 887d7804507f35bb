-- getItemsByPreviousID: the item that follows an item.
SELECT * FROM vItems WHERE PreviousID = @PreviousID ORDER BY ItemID;
