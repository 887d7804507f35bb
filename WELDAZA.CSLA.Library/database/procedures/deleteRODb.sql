-- deleteRODb: deletes one RODb row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM RODbs WHERE RODbID = @RODbID;
