-- existsRevision: the number of Revision rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM Revisions WHERE RevisionID = @RevisionID;
