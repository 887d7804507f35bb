-- getParts: every Parts row, with its counts and parent columns.
SELECT * FROM vParts ORDER BY ContentID, FromType;
