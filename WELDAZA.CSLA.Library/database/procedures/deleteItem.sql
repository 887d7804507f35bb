-- deleteItem: deletes one Item row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Items WHERE ItemID = @ItemID;
