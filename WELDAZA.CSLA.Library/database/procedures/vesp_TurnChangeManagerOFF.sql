-- vesp_TurnChangeManagerOFF: stops the audit triggers (for bulk work such as an import).
UPDATE DatabaseInfo SET ChangeManager = 0;
