-- deleteRole: deletes one Role row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Roles WHERE RID = @RID;
