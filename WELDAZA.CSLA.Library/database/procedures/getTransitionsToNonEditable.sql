-- getTransitionsToNonEditable: the transitions of the listed doc versions whose target lies only in doc versions that are
-- not working drafts (VersionType with the 0x80 bit: revisions and approved versions).
SELECT DISTINCT x.* FROM vTransitions x JOIN Items fi ON fi.ContentID = x.FromID JOIN vItemTree f ON f.ItemID = fi.ItemID
WHERE instr(',' || IFNULL(@DocVersionList, '') || ',', ',' || f.VersionID || ',') > 0
  AND EXISTS (SELECT 1 FROM vItemTree t JOIN DocVersions d ON d.VersionID = t.VersionID WHERE t.ItemID = x.ToID AND (d.VersionType & 128) <> 0)
  AND NOT EXISTS (SELECT 1 FROM vItemTree t JOIN DocVersions d ON d.VersionID = t.VersionID WHERE t.ItemID = x.ToID AND (d.VersionType & 128) = 0)
ORDER BY x.TransitionID;
