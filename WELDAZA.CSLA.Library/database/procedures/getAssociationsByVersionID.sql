-- getAssociationsByVersionID: the rows whose VersionID is given, with their counts and parent columns.
SELECT * FROM vAssociations WHERE VersionID = @VersionID ORDER BY AssociationID;
