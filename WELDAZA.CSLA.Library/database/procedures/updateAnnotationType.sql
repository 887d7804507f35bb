-- updateAnnotationType: updates one AnnotationType row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE AnnotationTypes SET
  Name = @Name,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE TypeID = @TypeID AND LastChanged = @LastChanged;
SELECT raiserror('The AnnotationType was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM AnnotationTypes WHERE TypeID = @TypeID;
