-- deletePermission: deletes one Permission row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Permissions WHERE PID = @PID;
