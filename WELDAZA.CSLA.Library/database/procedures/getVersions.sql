-- getVersions: every Versions row, with its counts and parent columns.
SELECT * FROM vVersions ORDER BY VersionID;
