-- updateVersion: updates one Version row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Versions SET
  RevisionID = @RevisionID,
  StageID = @StageID,
  PDF = @PDF,
  SummaryPDF = @SummaryPDF,
  ApprovedXML = @ApprovedXML,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE VersionID = @VersionID AND LastChanged = @LastChanged;
SELECT raiserror('The Version was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Versions WHERE VersionID = @VersionID;
