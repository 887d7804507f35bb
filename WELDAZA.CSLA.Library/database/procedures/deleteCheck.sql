-- deleteCheck: deletes one Check row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Checks WHERE CheckID = @CheckID;
