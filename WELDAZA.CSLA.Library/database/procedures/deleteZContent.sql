-- deleteZContent: deletes one ZContent row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM ZContents WHERE ContentID = @ContentID;
