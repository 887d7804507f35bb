-- getMembershipsByUID: the rows whose UID is given, with their counts and parent columns.
SELECT * FROM vMemberships WHERE UID = @UID ORDER BY UGID;
