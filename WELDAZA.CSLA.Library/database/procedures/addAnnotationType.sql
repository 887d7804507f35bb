-- addAnnotationType: inserts one AnnotationType row; outputs @newTypeID, @newLastChanged.
INSERT INTO AnnotationTypes (Name, Config, DTS, UserID)
VALUES (@Name, @Config, IFNULL(@DTS, strftime('%Y-%m-%d %H:%M:%f', 'now')), @UserID);
SELECT TypeID AS [@newTypeID], LastChanged AS [@newLastChanged] FROM AnnotationTypes WHERE rowid = last_insert_rowid();
