-- getCurrentRevisionByItemIDandUnitID: the latest revision of a procedure for a unit (<Applicability Index="n"/>).
SELECT * FROM vRevisions WHERE ItemID = @ItemID AND instr(Config, 'Index="' || @UnitID || '"') > 0
ORDER BY RevisionID DESC LIMIT 1;
