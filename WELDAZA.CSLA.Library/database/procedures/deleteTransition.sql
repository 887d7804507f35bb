-- deleteTransition: deletes one Transition row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Transitions WHERE TransitionID = @TransitionID;
