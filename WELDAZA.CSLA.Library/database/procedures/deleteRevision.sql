-- deleteRevision: deletes one Revision row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Revisions WHERE RevisionID = @RevisionID;
