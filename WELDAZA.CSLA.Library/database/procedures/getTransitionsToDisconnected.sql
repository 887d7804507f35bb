-- getTransitionsToDisconnected: the transitions of the listed doc versions (VersionIDs, comma-separated) whose target no
-- doc version reaches any more.
SELECT DISTINCT x.* FROM vTransitions x JOIN Items fi ON fi.ContentID = x.FromID JOIN vItemTree f ON f.ItemID = fi.ItemID
WHERE instr(',' || IFNULL(@DocVersionList, '') || ',', ',' || f.VersionID || ',') > 0
  AND NOT EXISTS (SELECT 1 FROM vItemTree t WHERE t.ItemID = x.ToID)
ORDER BY x.TransitionID;
