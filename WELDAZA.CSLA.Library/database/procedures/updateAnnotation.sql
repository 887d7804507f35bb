-- updateAnnotation: updates one Annotation row, refused when its LastChanged is not @LastChanged; outputs @newLastChanged.
UPDATE Annotations SET
  ItemID = @ItemID,
  TypeID = @TypeID,
  RtfText = @RtfText,
  SearchText = @SearchText,
  Config = @Config,
  DTS = IFNULL(@DTS, DTS),
  UserID = @UserID
WHERE AnnotationID = @AnnotationID AND LastChanged = @LastChanged;
SELECT raiserror('The Annotation was changed or deleted by another user') WHERE changes() = 0;
SELECT LastChanged AS [@newLastChanged] FROM Annotations WHERE AnnotationID = @AnnotationID;
