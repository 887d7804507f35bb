-- existsZTransition: the number of ZTransition rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM ZTransitions WHERE TransitionID = @TransitionID;
