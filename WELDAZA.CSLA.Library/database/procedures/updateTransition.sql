-- updateTransition: updates one Transition row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Transitions SET
  FromID = @FromID,
  ToID = @ToID,
  RangeID = @RangeID,
  IsRange = @IsRange,
  TranType = @TranType,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE TransitionID = @TransitionID AND LastChanged = @LastChanged;
SELECT raiserror('The Transition was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Transitions WHERE TransitionID = @TransitionID;
