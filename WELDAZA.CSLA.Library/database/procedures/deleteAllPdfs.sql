-- deleteAllPdfs: forgets every cached PDF of a document.
DELETE FROM Pdfs WHERE DocID = @DocID;
