-- getLibraryDocuments: the library documents (those with a title), by title.
SELECT * FROM vDocuments WHERE IFNULL(LibTitle, '') <> '' ORDER BY LibTitle;
