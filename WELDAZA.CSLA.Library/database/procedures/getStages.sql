-- getStages: every Stages row, with its counts and parent columns.
SELECT * FROM vStages ORDER BY StageID;
