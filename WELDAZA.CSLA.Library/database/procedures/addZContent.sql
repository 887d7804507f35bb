-- addZContent: inserts one ZContent row; outputs @newLastChanged.
INSERT INTO ZContents (ContentID, OldStepSequence)
VALUES (@ContentID, @OldStepSequence);
SELECT LastChanged AS [@newLastChanged] FROM ZContents WHERE rowid = last_insert_rowid();
