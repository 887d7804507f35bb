-- deleteAssignment: deletes one Assignment row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Assignments WHERE AID = @AID;
