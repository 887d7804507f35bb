-- deleteConnection: deletes one Connection row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Connections WHERE DBID = @DBID;
