-- getDocVersion: the doc version, then its RO associations (two result sets).
SELECT * FROM vDocVersions WHERE VersionID = @VersionID;
SELECT * FROM vAssociations WHERE VersionID = @VersionID ORDER BY AssociationID;
