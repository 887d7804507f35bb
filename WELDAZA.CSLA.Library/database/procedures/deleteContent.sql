-- deleteContent: deletes one Content row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Contents WHERE ContentID = @ContentID;
