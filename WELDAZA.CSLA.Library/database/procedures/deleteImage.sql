-- deleteImage: deletes one Image row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Images WHERE ContentID = @ContentID;
