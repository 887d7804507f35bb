-- deleteROFst: deletes one ROFst row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM ROFsts WHERE ROFstID = @ROFstID;
