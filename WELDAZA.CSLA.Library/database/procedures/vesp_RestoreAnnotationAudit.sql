-- vesp_RestoreAnnotationAudit: gives an annotation back (or brings it back) as one of its audit rows has it; returns it.
UPDATE Annotations SET TypeID = a.TypeID, RtfText = a.RtfText, SearchText = a.SearchText, Config = a.Config,
  DTS = strftime('%Y-%m-%d %H:%M:%f', 'now'), UserID = @UserID
FROM (SELECT * FROM AnnotationAudits WHERE AuditID = @AuditID) a WHERE Annotations.AnnotationID = a.AnnotationID;
INSERT INTO Annotations (AnnotationID, ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID)
SELECT a.AnnotationID, a.ItemID, a.TypeID, a.RtfText, a.SearchText, a.Config, strftime('%Y-%m-%d %H:%M:%f', 'now'), @UserID
FROM AnnotationAudits a
WHERE a.AuditID = @AuditID AND a.ItemID IN (SELECT ItemID FROM Items) AND a.AnnotationID NOT IN (SELECT AnnotationID FROM Annotations);
SELECT * FROM vAnnotations WHERE AnnotationID = (SELECT AnnotationID FROM AnnotationAudits WHERE AuditID = @AuditID);
