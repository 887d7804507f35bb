-- getAnnotationTypes: every AnnotationTypes row, with its counts and parent columns.
SELECT * FROM vAnnotationTypes ORDER BY TypeID;
