-- getAssociationsByROFstID: the rows whose ROFstID is given, with their counts and parent columns.
SELECT * FROM vAssociations WHERE ROFstID = @ROFstID ORDER BY AssociationID;
