-- vesp_GetAllInconsistencies: the procedures of a doc version that hold transitions to items of another procedure, each with
-- those transitions in Inconsistencies (as vesp_GetMoreProcedures).
WITH links(ProcID, TransitionID, ItemID, ToID) AS (
  SELECT f.ProcID, x.TransitionID, f.ItemID, x.ToID
  FROM Transitions x JOIN Items fi ON fi.ContentID = x.FromID JOIN vItemTree f ON f.ItemID = fi.ItemID
  JOIN vItemTree tt ON tt.ItemID = x.ToID AND tt.VersionID = f.VersionID
  WHERE f.VersionID = @VersionID AND tt.ProcID <> f.ProcID
)
SELECT r.*, 1 AS FromType, '<Inconsistencies>' || group_concat('<TransitionInconsistency TransitionID="' || l.TransitionID
  || '" ItemID="' || l.ItemID || '" ToID="' || l.ToID || '" />', '') || '</Inconsistencies>' AS Inconsistencies
FROM links l JOIN vItemRows r ON r.ItemID = l.ProcID
GROUP BY l.ProcID ORDER BY l.ProcID;
