-- deleteFormat: deletes one Format row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Formats WHERE FormatID = @FormatID;
