-- addTransition: inserts one Transition row; outputs @newTransitionID, @newLastChanged.
INSERT INTO Transitions (FromID, ToID, RangeID, IsRange, TranType, Config, DTS, UserID)
VALUES (@FromID, @ToID, @RangeID, @IsRange, @TranType, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT TransitionID AS [@newTransitionID], LastChanged AS [@newLastChanged] FROM Transitions WHERE rowid = last_insert_rowid();
