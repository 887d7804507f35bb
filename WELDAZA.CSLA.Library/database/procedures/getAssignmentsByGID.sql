-- getAssignmentsByGID: the rows whose GID is given, with their counts and parent columns.
SELECT * FROM vAssignments WHERE GID = @GID ORDER BY AID;
