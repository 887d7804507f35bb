-- getUserByUserID: the user of this login name.
SELECT * FROM vUsers WHERE UserID = @UserID ORDER BY UID LIMIT 1;
