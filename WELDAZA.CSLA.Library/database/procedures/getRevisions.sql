-- getRevisions: every Revisions row, with its counts and parent columns.
SELECT * FROM vRevisions ORDER BY RevisionID;
