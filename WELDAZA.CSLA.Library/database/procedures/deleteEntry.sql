-- deleteEntry: deletes one Entry row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Entries WHERE ContentID = @ContentID;
