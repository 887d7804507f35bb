-- vesp_CanTransitionBeCreated: whether a transition from the item @FromID to the item @ToID fits their applicability
-- (<MasterSlave Applicability="1,2"/> in their contents' Config; none: every unit): Status 1 when the target applies to every
-- unit the source applies to, else 0; with each step's number and applicability (All when it has none).
WITH appl(ItemID, Number, Appl) AS (
  SELECT i.ItemID, c.Number, CASE WHEN instr(IFNULL(c.Config, ''), 'Applicability="') = 0 THEN NULL
    ELSE NULLIF(substr(c.Config, instr(c.Config, 'Applicability="') + 15,
      instr(substr(c.Config, instr(c.Config, 'Applicability="') + 15), '"') - 1), '') END
  FROM Items i JOIN Contents c ON c.ContentID = i.ContentID
  WHERE i.ItemID IN (@FromID, @ToID)
)
SELECT CASE WHEN t.Appl IS NULL THEN 1 WHEN f.Appl IS NULL THEN 0
    WHEN EXISTS (SELECT 1 FROM json_each('[' || f.Appl || ']') j WHERE instr(',' || t.Appl || ',', ',' || j.value || ',') = 0) THEN 0
    ELSE 1 END AS [Status:int],
  f.Number AS FromStep, IFNULL(f.Appl, 'All') AS FromAppl, t.Number AS ToStep, IFNULL(t.Appl, 'All') AS ToAppl
FROM appl f, appl t WHERE f.ItemID = @FromID AND t.ItemID = @ToID;
