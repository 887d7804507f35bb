-- getOwner: one Owner row by its key, with its counts and parent columns.
SELECT * FROM vOwners WHERE OwnerID = @OwnerID;
