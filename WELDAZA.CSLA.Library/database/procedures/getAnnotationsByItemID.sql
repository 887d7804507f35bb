-- getAnnotationsByItemID: the rows whose ItemID is given, with their counts and parent columns.
SELECT * FROM vAnnotations WHERE ItemID = @ItemID ORDER BY AnnotationID;
