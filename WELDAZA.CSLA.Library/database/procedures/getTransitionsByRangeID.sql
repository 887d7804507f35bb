-- getTransitionsByRangeID: the rows whose RangeID is given, with their counts and parent columns.
SELECT * FROM vTransitions WHERE RangeID = @RangeID ORDER BY TransitionID;
