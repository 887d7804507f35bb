-- deletePart: deletes one Part row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Parts WHERE ContentID = @ContentID AND FromType = @FromType;
