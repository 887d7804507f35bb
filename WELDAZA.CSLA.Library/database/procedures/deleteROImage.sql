-- deleteROImage: deletes one ROImage row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM ROImages WHERE ImageID = @ImageID;
