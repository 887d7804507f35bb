-- deleteAnnotationType: deletes one AnnotationType row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM AnnotationTypes WHERE TypeID = @TypeID;
