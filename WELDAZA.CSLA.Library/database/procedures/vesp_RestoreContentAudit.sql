-- vesp_RestoreContentAudit: gives a content back the text, number, type, format and config of one of its audit rows; returns it.
UPDATE Contents SET Number = a.Number, Text = a.Text, Type = a.Type, FormatID = a.FormatID, Config = a.Config,
  DTS = strftime('%Y-%m-%d %H:%M:%f', 'now'), UserID = @UserID
FROM (SELECT * FROM ContentAudits WHERE AuditID = @AuditID) a WHERE Contents.ContentID = a.ContentID;
-- the transitions and RO usages that the restored text no longer links go with their links
DELETE FROM Transitions WHERE FromID = (SELECT ContentID FROM ContentAudits WHERE AuditID = @AuditID)
  AND (SELECT Text FROM Contents c WHERE c.ContentID = Transitions.FromID) NOT LIKE '%#Link:Transition%:' || TranType || ' ' || TransitionID || ' %';
DELETE FROM RoUsages WHERE ContentID = (SELECT ContentID FROM ContentAudits WHERE AuditID = @AuditID)
  AND (SELECT Text FROM Contents c WHERE c.ContentID = RoUsages.ContentID) NOT LIKE '%#Link:ReferencedObject:' || ROUsageID || ' %';
SELECT * FROM vContents WHERE ContentID = (SELECT ContentID FROM ContentAudits WHERE AuditID = @AuditID);
