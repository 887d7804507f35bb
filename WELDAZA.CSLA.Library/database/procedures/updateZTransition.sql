-- updateZTransition: updates one ZTransition row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE ZTransitions SET
  oldto = @oldto
WHERE TransitionID = @TransitionID AND LastChanged = @LastChanged;
SELECT raiserror('The ZTransition was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM ZTransitions WHERE TransitionID = @TransitionID;
