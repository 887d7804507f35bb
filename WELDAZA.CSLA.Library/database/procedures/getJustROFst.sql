-- getJustROFst: an RO.FST alone.
SELECT * FROM vROFsts WHERE ROFstID = @ROFstID;
