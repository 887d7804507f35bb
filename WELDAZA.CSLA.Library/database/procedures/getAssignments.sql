-- getAssignments: every Assignments row, with its counts and parent columns.
SELECT * FROM vAssignments ORDER BY AID;
