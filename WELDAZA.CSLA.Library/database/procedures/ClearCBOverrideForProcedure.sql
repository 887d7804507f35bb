-- ClearCBOverrideForProcedure: drops the change-bar override (CBOverride="...") from the Config of the contents of a
-- procedure, and returns the contents it changed.
WITH RECURSIVE sub(ItemID, Level) AS (
  SELECT @ItemID, 0
  UNION ALL SELECT p.ItemID, s.Level + 1 FROM sub s JOIN Items i ON i.ItemID = s.ItemID JOIN Parts p ON p.ContentID = i.ContentID
  UNION ALL SELECT n.ItemID, s.Level FROM sub s JOIN Items n ON n.PreviousID = s.ItemID WHERE s.Level > 0
)
UPDATE Contents SET Config = substr(Config, 1, instr(Config, ' CBOverride="') - 1)
  || substr(Config, instr(Config, ' CBOverride="') + 13 + instr(substr(Config, instr(Config, ' CBOverride="') + 13), '"'))
WHERE instr(Config, ' CBOverride="') > 0 AND ContentID IN (SELECT i.ContentID FROM sub s JOIN Items i ON i.ItemID = s.ItemID);
SELECT * FROM vContents
WHERE rowversion_bigint(LastChanged) > (SELECT Value FROM __RowVersion) - changes()
ORDER BY ContentID;
