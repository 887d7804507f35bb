-- deleteVersion: deletes one Version row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Versions WHERE VersionID = @VersionID;
