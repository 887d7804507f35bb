-- getPartsByContentID: the rows whose ContentID is given, with their counts and parent columns.
SELECT * FROM vParts WHERE ContentID = @ContentID ORDER BY ContentID, FromType;
