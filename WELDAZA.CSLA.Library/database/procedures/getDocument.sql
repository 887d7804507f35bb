-- getDocument: the document, then its RO usages, its entries and its PDFs (four result sets).
SELECT * FROM vDocuments WHERE DocID = @DocID;
SELECT * FROM vDROUsages WHERE DocID = @DocID ORDER BY DROUsageID;
SELECT * FROM vEntries WHERE DocID = @DocID ORDER BY ContentID;
SELECT * FROM vPdfs WHERE DocID = @DocID;
