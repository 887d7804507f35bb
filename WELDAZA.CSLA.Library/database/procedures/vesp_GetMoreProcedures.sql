-- vesp_GetMoreProcedures: for the procedures being approved (@ProcedureList: ItemIDs, comma-separated), the other
-- procedures of their doc versions that hold transitions to them; Inconsistencies lists those transitions
-- (<Inconsistencies><TransitionInconsistency TransitionID= ItemID= ToID=/>...</Inconsistencies>).
WITH links(ProcID, TransitionID, ItemID, ToID) AS (
  SELECT f.ProcID, x.TransitionID, f.ItemID, x.ToID
  FROM Transitions x JOIN Items fi ON fi.ContentID = x.FromID JOIN vItemTree f ON f.ItemID = fi.ItemID
  JOIN vItemTree tt ON tt.ItemID = x.ToID AND tt.VersionID = f.VersionID
  WHERE instr(',' || @ProcedureList || ',', ',' || tt.ProcID || ',') > 0
    AND instr(',' || @ProcedureList || ',', ',' || f.ProcID || ',') = 0
)
SELECT r.*, 1 AS FromType, '<Inconsistencies>' || group_concat('<TransitionInconsistency TransitionID="' || l.TransitionID
  || '" ItemID="' || l.ItemID || '" ToID="' || l.ToID || '" />', '') || '</Inconsistencies>' AS Inconsistencies
FROM links l JOIN vItemRows r ON r.ItemID = l.ProcID
GROUP BY l.ProcID ORDER BY l.ProcID;
