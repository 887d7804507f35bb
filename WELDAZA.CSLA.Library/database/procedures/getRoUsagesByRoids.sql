-- getRoUsagesByRoids: the RO usages of the listed ROs (@ROIDS: ROIDs, comma-separated; an ROID of 12 characters also
-- finds the usages of its 16-character forms).
SELECT * FROM vRoUsages
WHERE instr(',' || IFNULL(@ROIDS, '') || ',', ',' || ROID || ',') > 0
   OR instr(',' || IFNULL(@ROIDS, '') || ',', ',' || substr(ROID, 1, 12) || ',') > 0
ORDER BY ROUsageID;
