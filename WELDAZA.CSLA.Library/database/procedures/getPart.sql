-- getPart: one Part row by its key, with its counts and parent columns.
SELECT * FROM vParts WHERE ContentID = @ContentID AND FromType = @FromType;
