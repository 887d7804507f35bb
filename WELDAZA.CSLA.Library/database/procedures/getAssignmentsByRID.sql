-- getAssignmentsByRID: the rows whose RID is given, with their counts and parent columns.
SELECT * FROM vAssignments WHERE RID = @RID ORDER BY AID;
