-- getAnnotation: one Annotation row by its key, with its counts and parent columns.
SELECT * FROM vAnnotations WHERE AnnotationID = @AnnotationID;
