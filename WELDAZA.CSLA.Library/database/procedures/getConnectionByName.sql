-- getConnectionByName: the connection of this name.
SELECT * FROM vConnections WHERE Name = @Name;
