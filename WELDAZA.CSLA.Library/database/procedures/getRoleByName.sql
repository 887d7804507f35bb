-- getRoleByName: the role of this name.
SELECT * FROM vRoles WHERE Name = @Name;
