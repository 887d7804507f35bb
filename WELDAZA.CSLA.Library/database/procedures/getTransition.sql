-- getTransition: one Transition row by its key, with its counts and parent columns.
SELECT * FROM vTransitions WHERE TransitionID = @TransitionID;
