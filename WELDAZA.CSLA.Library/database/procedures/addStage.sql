-- addStage: inserts one Stage row; outputs @newStageID, @newLastChanged.
INSERT INTO Stages (Name, Description, IsApproved, DTS, UserID)
VALUES (@Name, @Description, @IsApproved, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT StageID AS [@newStageID], LastChanged AS [@newLastChanged] FROM Stages WHERE rowid = last_insert_rowid();
