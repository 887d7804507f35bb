-- vesp_SessionEnd: closes a session and releases everything it holds checked out.
DELETE FROM Owners WHERE SessionID = @SessionID;
UPDATE Sessions SET DTSEnd = strftime('%Y-%m-%d %H:%M:%f', 'now') WHERE SessionID = @SessionID AND DTSEnd IS NULL;
