-- updateZContent: updates one ZContent row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE ZContents SET
  OldStepSequence = @OldStepSequence
WHERE ContentID = @ContentID AND LastChanged = @LastChanged;
SELECT raiserror('The ZContent was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM ZContents WHERE ContentID = @ContentID;
