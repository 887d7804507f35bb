-- addZTransition: inserts one ZTransition row; outputs @newLastChanged.
INSERT INTO ZTransitions (TransitionID, oldto)
VALUES (@TransitionID, @oldto);
SELECT LastChanged AS [@newLastChanged] FROM ZTransitions WHERE rowid = last_insert_rowid();
