-- deleteZTransition: deletes one ZTransition row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM ZTransitions WHERE TransitionID = @TransitionID;
