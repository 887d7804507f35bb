-- getAnnotationType: the annotation type, then its annotations (two result sets).
SELECT * FROM vAnnotationTypes WHERE TypeID = @TypeID;
SELECT * FROM vAnnotations WHERE TypeID = @TypeID ORDER BY AnnotationID;
