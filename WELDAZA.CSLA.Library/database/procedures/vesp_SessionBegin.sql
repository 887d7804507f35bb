-- vesp_SessionBegin: opens a session for a user on a machine, its LastContentChange the database's row version now, and
-- returns it; returns no row while the database is locked (an open session holds a check-out of type 4, Session, as export
-- and import do).
INSERT INTO Sessions (UserID, DTSDtart, DTSActivity, MachineName, ProcessID, LastContentChange)
SELECT @UserID, strftime('%Y-%m-%d %H:%M:%f', 'now'), strftime('%Y-%m-%d %H:%M:%f', 'now'), @MachineName, @ProcessID,
  (SELECT Value FROM __RowVersion)
WHERE NOT EXISTS (SELECT 1 FROM Owners o JOIN Sessions s ON s.SessionID = o.SessionID WHERE o.OwnerType = 4 AND s.DTSEnd IS NULL);
SELECT * FROM vSessions WHERE SessionID = last_insert_rowid() AND changes() > 0;
