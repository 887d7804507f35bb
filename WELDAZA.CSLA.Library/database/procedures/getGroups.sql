-- getGroups: every Groups row, with its counts and parent columns.
SELECT * FROM vGroups ORDER BY GID;
