-- getDetailsByContentID: the rows whose ContentID is given, with their counts and parent columns.
SELECT * FROM vDetails WHERE ContentID = @ContentID ORDER BY DetailID;
