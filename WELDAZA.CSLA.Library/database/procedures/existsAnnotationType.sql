-- existsAnnotationType: the number of AnnotationType rows with this key (ExecuteScalar > 0).
SELECT COUNT(*) FROM AnnotationTypes WHERE TypeID = @TypeID;
