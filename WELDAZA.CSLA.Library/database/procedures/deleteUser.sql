-- deleteUser: deletes one User row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Users WHERE UID = @UID;
