-- deleteMembership: deletes one Membership row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Memberships WHERE UGID = @UGID;
