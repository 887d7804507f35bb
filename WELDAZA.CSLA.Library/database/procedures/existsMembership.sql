-- existsMembership: the number of Membership rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Memberships WHERE UGID = @UGID;
