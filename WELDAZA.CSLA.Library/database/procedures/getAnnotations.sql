-- getAnnotations: every Annotations row, with its counts and parent columns.
SELECT * FROM vAnnotations ORDER BY AnnotationID;
