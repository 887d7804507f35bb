-- getTransitions: every Transitions row, with its counts and parent columns.
SELECT * FROM vTransitions ORDER BY TransitionID;
