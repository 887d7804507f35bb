-- getConnections: every Connections row, with its counts and parent columns.
SELECT * FROM vConnections ORDER BY DBID;
