-- updateRole: updates one Role row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Roles SET
  Name = @Name,
  Title = @Title,
  DTS = IFNULL(@DTS, DTS),
  UsrID = @UsrID
WHERE RID = @RID AND LastChanged = @LastChanged;
SELECT raiserror('The Role was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Roles WHERE RID = @RID;
