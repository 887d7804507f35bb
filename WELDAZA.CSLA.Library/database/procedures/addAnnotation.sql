-- addAnnotation: inserts one Annotation row; outputs @newAnnotationID, @newLastChanged.
INSERT INTO Annotations (ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID)
VALUES (@ItemID, @TypeID, @RtfText, @SearchText, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT AnnotationID AS [@newAnnotationID], LastChanged AS [@newLastChanged] FROM Annotations WHERE rowid = last_insert_rowid();
