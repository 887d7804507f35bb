-- addVersion: inserts one Version row; outputs @newVersionID, @newLastChanged.
INSERT INTO Versions (RevisionID, StageID, PDF, SummaryPDF, ApprovedXML, DTS, UserID)
VALUES (@RevisionID, @StageID, @PDF, @SummaryPDF, @ApprovedXML, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT VersionID AS [@newVersionID], LastChanged AS [@newLastChanged] FROM Versions WHERE rowid = last_insert_rowid();
