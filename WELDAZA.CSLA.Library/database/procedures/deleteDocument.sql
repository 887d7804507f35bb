-- deleteDocument: deletes one Document row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Documents WHERE DocID = @DocID;
