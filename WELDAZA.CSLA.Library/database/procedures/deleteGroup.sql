-- deleteGroup: deletes one Group row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Groups WHERE GID = @GID;
