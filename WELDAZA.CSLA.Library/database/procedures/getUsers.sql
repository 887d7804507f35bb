-- getUsers: every Users row, with its counts and parent columns.
SELECT * FROM vUsers ORDER BY UID;
