-- deleteDocVersion: deletes one DocVersion row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM DocVersions WHERE VersionID = @VersionID;
