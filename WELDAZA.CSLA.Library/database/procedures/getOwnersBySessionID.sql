-- getOwnersBySessionID: the rows whose SessionID is given, with their counts and parent columns.
SELECT * FROM vOwners WHERE SessionID = @SessionID ORDER BY OwnerID;
