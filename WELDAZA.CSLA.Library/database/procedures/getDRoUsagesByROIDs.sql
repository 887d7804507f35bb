-- getDRoUsagesByROIDs: the document RO usages of the listed ROs (@ROIDs: comma-separated, 12- or 16-character ROIDs).
SELECT * FROM vDROUsages
WHERE instr(',' || IFNULL(@ROIDs, '') || ',', ',' || ROID || ',') > 0
   OR instr(',' || IFNULL(@ROIDs, '') || ',', ',' || substr(ROID, 1, 12) || ',') > 0
ORDER BY DROUsageID;
