-- deleteAnnotation: deletes one Annotation row (rows that belong to it go with it: ON DELETE CASCADE).
DELETE FROM Annotations WHERE AnnotationID = @AnnotationID;
