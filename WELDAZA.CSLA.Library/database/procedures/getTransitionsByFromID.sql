-- getTransitionsByFromID: the rows whose FromID is given, with their counts and parent columns.
SELECT * FROM vTransitions WHERE FromID = @FromID ORDER BY TransitionID;
