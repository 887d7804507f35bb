-- getTransitionsByToID: the rows whose ToID is given, with their counts and parent columns.
SELECT * FROM vTransitions WHERE ToID = @ToID ORDER BY TransitionID;
