-- getAnnotationsByTypeID: the rows whose TypeID is given, with their counts and parent columns.
SELECT * FROM vAnnotations WHERE TypeID = @TypeID ORDER BY AnnotationID;
