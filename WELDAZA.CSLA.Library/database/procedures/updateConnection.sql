-- updateConnection: updates one Connection row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Connections SET
  Name = @Name,
  Title = @Title,
  ConnectionString = @ConnectionString,
  ServerType = @ServerType,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UsrID = @UsrID
WHERE DBID = @DBID AND LastChanged = @LastChanged;
SELECT raiserror('The Connection was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Connections WHERE DBID = @DBID;
