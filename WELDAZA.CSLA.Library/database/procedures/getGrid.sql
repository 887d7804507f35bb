-- getGrid: one Grid row by its key, with its counts and parent columns.
SELECT * FROM vGrids WHERE ContentID = @ContentID;
