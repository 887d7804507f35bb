-- getItemsByContentID: the rows whose ContentID is given, with their counts and parent columns.
SELECT * FROM vItems WHERE ContentID = @ContentID ORDER BY ItemID;
