-- vesp_TurnChangeManagerON: starts the audit triggers again.
UPDATE DatabaseInfo SET ChangeManager = 1;
