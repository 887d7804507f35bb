-- getAnnotationTypeByName: the annotation type of this name.
SELECT * FROM vAnnotationTypes WHERE Name = @Name;
