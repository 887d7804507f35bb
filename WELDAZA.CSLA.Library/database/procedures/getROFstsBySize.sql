-- getROFstsBySize: the RO.FSTs of an RO database whose lookup data has this size.
SELECT * FROM vROFsts WHERE RODbID = @RODbID AND length(ROLookup) = @ROLookupSize ORDER BY ROFstID;
