-- vesp_RestoreImageAudit: gives a content back the image of one of its image audit rows; returns the content.
UPDATE Images SET ImageType = a.ImageType, FileName = a.FileName, Data = a.Data, Config = a.Config,
  DTS = strftime('%Y-%m-%d %H:%M:%f', 'now'), UserID = @UserID
FROM (SELECT * FROM ImageAudits WHERE AuditID = @AuditID) a WHERE Images.ContentID = a.ContentID;
INSERT INTO Images (ContentID, ImageType, FileName, Data, Config, DTS, UserID)
SELECT a.ContentID, a.ImageType, a.FileName, a.Data, a.Config, strftime('%Y-%m-%d %H:%M:%f', 'now'), @UserID FROM ImageAudits a
WHERE a.AuditID = @AuditID AND a.ContentID IN (SELECT ContentID FROM Contents) AND a.ContentID NOT IN (SELECT ContentID FROM Images);
SELECT * FROM vContents WHERE ContentID = (SELECT ContentID FROM ImageAudits WHERE AuditID = @AuditID);
