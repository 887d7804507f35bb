-- getRevisionByItemIDandRevisionNumberAndUnitID: as getRevisionByItemIDandRevisionNumber, for the unit whose index the
-- revision's Config names (<Applicability Index="n"/>).
SELECT * FROM vRevisions WHERE ItemID = @ItemID AND RevisionNumber = @RevisionNumber
  AND instr(Config, 'Index="' || @UnitID || '"') > 0 ORDER BY RevisionID DESC LIMIT 1;
SELECT * FROM vChecks WHERE RevisionID = (SELECT MAX(RevisionID) FROM Revisions WHERE ItemID = @ItemID
  AND RevisionNumber = @RevisionNumber AND instr(Config, 'Index="' || @UnitID || '"') > 0) ORDER BY CheckID;
SELECT * FROM vVersions WHERE RevisionID = (SELECT MAX(RevisionID) FROM Revisions WHERE ItemID = @ItemID
  AND RevisionNumber = @RevisionNumber AND instr(Config, 'Index="' || @UnitID || '"') > 0) ORDER BY VersionID;
