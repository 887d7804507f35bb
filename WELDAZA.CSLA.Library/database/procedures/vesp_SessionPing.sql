-- vesp_SessionPing: marks an open session active now.
UPDATE Sessions SET DTSActivity = strftime('%Y-%m-%d %H:%M:%f', 'now') WHERE SessionID = @SessionID AND DTSEnd IS NULL;
