-- getDetail: one Detail row by its key, with its counts and parent columns.
SELECT * FROM vDetails WHERE DetailID = @DetailID;
