-- deleteSession: deletes one Session row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Sessions WHERE SessionID = @SessionID;
