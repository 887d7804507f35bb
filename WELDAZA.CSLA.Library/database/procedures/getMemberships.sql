-- getMemberships: every Memberships row, with its counts and parent columns.
SELECT * FROM vMemberships ORDER BY UGID;
