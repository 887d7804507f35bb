-- getMembershipsByGID: the rows whose GID is given, with their counts and parent columns.
SELECT * FROM vMemberships WHERE GID = @GID ORDER BY UGID;
