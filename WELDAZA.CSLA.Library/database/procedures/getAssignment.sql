-- getAssignment: one Assignment row by its key, with its counts and parent columns.
SELECT * FROM vAssignments WHERE AID = @AID;
