-- getZTransition: one ZTransition row by its key, with its counts and parent columns.
SELECT * FROM vZTransitions WHERE TransitionID = @TransitionID;
