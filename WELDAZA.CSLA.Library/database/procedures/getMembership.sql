-- getMembership: one Membership row by its key, with its counts and parent columns.
SELECT * FROM vMemberships WHERE UGID = @UGID;
