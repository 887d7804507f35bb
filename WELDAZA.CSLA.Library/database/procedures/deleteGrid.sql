-- deleteGrid: deletes one Grid row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Grids WHERE ContentID = @ContentID;
