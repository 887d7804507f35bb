-- addUser: inserts one User row; outputs @newUID, @newLastChanged.
INSERT INTO Users (UserID, FirstName, MiddleName, LastName, Suffix, CourtesyTitle, PhoneNumber, CFGName, UserLogin, UserName, Config, DTS, UsrID)
VALUES (@UserID, @FirstName, @MiddleName, @LastName, @Suffix, @CourtesyTitle, @PhoneNumber, @CFGName, @UserLogin, @UserName, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UsrID);
SELECT UID AS [@newUID], LastChanged AS [@newLastChanged] FROM Users WHERE rowid = last_insert_rowid();
