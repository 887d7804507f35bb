-- What a new main database holds for the program's first start.
INSERT INTO DatabaseInfo (SQLCodeRevision, ChangeManager) VALUES ('2026-12-13 00:00:00.000', 1);
INSERT INTO Connections (DBID, Name, Title, ConnectionString, ServerType, Config, DTS, UsrID)
VALUES (1, 'Default', 'Default', '', 0, '', '2026-12-13 00:00:00.000', 'Admin');
INSERT INTO Formats (FormatID, ParentID, Name, Description, Data, GenMac, DTS, UserID)
VALUES (1, 1, 'base', 'Base format', '<PlantFormat><FormatData Name="base"/><PageStyles/><DocStyles/></PlantFormat>', '', '2026-12-13 00:00:00.000', 'Admin');
INSERT INTO Folders (FolderID, ParentID, DBID, Name, Title, ShortName, FormatID, ManualOrder, Config, DTS, UsrID)
VALUES (1, 1, 1, 'WELDAZA', 'WELDAZA', 'WELDAZA', 1, NULL, '', '2026-12-13 00:00:00.000', 'Admin');
