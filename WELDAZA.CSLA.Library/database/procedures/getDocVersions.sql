-- getDocVersions: every DocVersions row, with its counts and parent columns.
SELECT * FROM vDocVersions ORDER BY VersionID;
