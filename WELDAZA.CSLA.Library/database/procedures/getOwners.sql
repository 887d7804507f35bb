-- getOwners: every Owners row, with its counts and parent columns.
SELECT * FROM vOwners ORDER BY OwnerID;
