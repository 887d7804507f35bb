-- deleteDetail: deletes one Detail row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Details WHERE DetailID = @DetailID;
