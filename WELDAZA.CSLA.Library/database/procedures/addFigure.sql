-- addFigure: inserts one Figure row; outputs @newFigureID, @newLastChanged.
INSERT INTO Figures (ROFstID, ImageID, Config, DTS, UserID)
VALUES (@ROFstID, @ImageID, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT FigureID AS [@newFigureID], LastChanged AS [@newLastChanged] FROM Figures WHERE rowid = last_insert_rowid();
