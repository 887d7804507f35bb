-- The main database (WELDAZA) of the business library (012), in SQLite's dialect for the SQL Server stand-in (stubs/SqlServer).
-- Tables with the columns that the library's readers read and its writers write; a view per table (v<Table>) adds the counts
-- and the joined parent columns (Parent_Column) that the Info objects and child lists read; triggers keep the audit tables.
-- LastChanged timestamp columns are kept by the stand-in's triggers. Audit keys (AuditID) are bigint, numbered on insert.
-- The item tree: a doc version's ItemID is its first procedure; an item's next sibling is the item whose PreviousID is it; a
-- content's children hang from Parts (ContentID, FromType: 1 procedure, 2 section, 3 step, 4 caution, 5 note, 6 RNO, 7 table,
-- 8 supplemental information) whose ItemID is the first child. Content types: a procedure 0, a section 10000 + its DocStyle
-- Index, a step 20000 + its Step Index in the format. The top folder and the base format are their own parents.


CREATE TABLE Connections (
  DBID INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Title nvarchar,
  ConnectionString nvarchar,
  ServerType int NOT NULL,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UsrID nvarchar,
  LastChanged timestamp
);

CREATE TABLE Formats (
  FormatID INTEGER PRIMARY KEY AUTOINCREMENT,
  ParentID int NOT NULL,
  Name nvarchar,
  Description nvarchar,
  Data ntext,
  GenMac ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (ParentID) REFERENCES Formats (FormatID)
);

CREATE TABLE Folders (
  FolderID INTEGER PRIMARY KEY AUTOINCREMENT,
  ParentID int NOT NULL,
  DBID int NOT NULL,
  Name nvarchar,
  Title nvarchar,
  ShortName nvarchar,
  FormatID int,
  ManualOrder float,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UsrID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (ParentID) REFERENCES Folders (FolderID),
  FOREIGN KEY (DBID) REFERENCES Connections (DBID),
  FOREIGN KEY (FormatID) REFERENCES Formats (FormatID)
);

CREATE TABLE Contents (
  ContentID INTEGER PRIMARY KEY AUTOINCREMENT,
  Number nvarchar,
  Text nvarchar,
  Type int,
  FormatID int,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (FormatID) REFERENCES Formats (FormatID)
);

CREATE TABLE Items (
  ItemID INTEGER PRIMARY KEY AUTOINCREMENT,
  PreviousID int,
  ContentID int NOT NULL,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (PreviousID) REFERENCES Items (ItemID),
  FOREIGN KEY (ContentID) REFERENCES Contents (ContentID)
);

CREATE TABLE DocVersions (
  VersionID INTEGER PRIMARY KEY AUTOINCREMENT,
  FolderID int NOT NULL,
  VersionType int NOT NULL,
  Name nvarchar,
  Title nvarchar,
  ItemID int,
  FormatID int,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (FolderID) REFERENCES Folders (FolderID) ON DELETE CASCADE,
  FOREIGN KEY (ItemID) REFERENCES Items (ItemID),
  FOREIGN KEY (FormatID) REFERENCES Formats (FormatID)
);

CREATE TABLE Parts (
  ContentID int NOT NULL,
  FromType int NOT NULL,
  ItemID int NOT NULL,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  PRIMARY KEY (ContentID, FromType),
  FOREIGN KEY (ContentID) REFERENCES Contents (ContentID) ON DELETE CASCADE,
  FOREIGN KEY (ItemID) REFERENCES Items (ItemID)
);

CREATE TABLE AnnotationTypes (
  TypeID INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp
);

CREATE TABLE Annotations (
  AnnotationID INTEGER PRIMARY KEY AUTOINCREMENT,
  ItemID int NOT NULL,
  TypeID int NOT NULL,
  RtfText ntext,
  SearchText ntext,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (ItemID) REFERENCES Items (ItemID) ON DELETE CASCADE,
  FOREIGN KEY (TypeID) REFERENCES AnnotationTypes (TypeID)
);

CREATE TABLE Details (
  DetailID INTEGER PRIMARY KEY AUTOINCREMENT,
  ContentID int NOT NULL,
  ItemType int NOT NULL,
  Text ntext,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (ContentID) REFERENCES Contents (ContentID) ON DELETE CASCADE
);

CREATE TABLE Documents (
  DocID INTEGER PRIMARY KEY AUTOINCREMENT,
  LibTitle nvarchar,
  DocContent varbinary,
  DocAscii ntext,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  FileExtension nvarchar,
  LastChanged timestamp
);

CREATE TABLE Entries (
  ContentID int NOT NULL,
  DocID int NOT NULL,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  PRIMARY KEY (ContentID),
  FOREIGN KEY (ContentID) REFERENCES Contents (ContentID) ON DELETE CASCADE,
  FOREIGN KEY (DocID) REFERENCES Documents (DocID)
);

CREATE TABLE Pdfs (
  DocID int NOT NULL,
  DebugStatus int NOT NULL,
  TopRow int NOT NULL,
  PageLength int NOT NULL,
  LeftMargin int NOT NULL,
  PageWidth int NOT NULL,
  PageCount float NOT NULL,
  DocPdf varbinary,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  PRIMARY KEY (DocID, DebugStatus, TopRow, PageLength, LeftMargin, PageWidth),
  FOREIGN KEY (DocID) REFERENCES Documents (DocID) ON DELETE CASCADE
);

CREATE TABLE Grids (
  ContentID int NOT NULL,
  Data ntext,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  PRIMARY KEY (ContentID),
  FOREIGN KEY (ContentID) REFERENCES Contents (ContentID) ON DELETE CASCADE
);

CREATE TABLE Images (
  ContentID int NOT NULL,
  ImageType int NOT NULL,
  FileName nvarchar,
  Data varbinary,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  PRIMARY KEY (ContentID),
  FOREIGN KEY (ContentID) REFERENCES Contents (ContentID) ON DELETE CASCADE
);

CREATE TABLE ZContents (
  ContentID int NOT NULL,
  OldStepSequence nvarchar,
  LastChanged timestamp,
  PRIMARY KEY (ContentID),
  FOREIGN KEY (ContentID) REFERENCES Contents (ContentID) ON DELETE CASCADE
);

CREATE TABLE Transitions (
  TransitionID INTEGER PRIMARY KEY AUTOINCREMENT,
  FromID int NOT NULL,
  ToID int NOT NULL,
  RangeID int NOT NULL,
  IsRange int NOT NULL,
  TranType int NOT NULL,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (FromID) REFERENCES Contents (ContentID) ON DELETE CASCADE,
  FOREIGN KEY (ToID) REFERENCES Items (ItemID),
  FOREIGN KEY (RangeID) REFERENCES Items (ItemID)
);

CREATE TABLE ZTransitions (
  TransitionID int NOT NULL,
  oldto nvarchar,
  LastChanged timestamp,
  PRIMARY KEY (TransitionID),
  FOREIGN KEY (TransitionID) REFERENCES Transitions (TransitionID) ON DELETE CASCADE
);

CREATE TABLE RODbs (
  RODbID INTEGER PRIMARY KEY AUTOINCREMENT,
  ROName nvarchar,
  FolderPath nvarchar,
  DBConnectionString nvarchar,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp
);

CREATE TABLE ROFsts (
  ROFstID INTEGER PRIMARY KEY AUTOINCREMENT,
  RODbID int NOT NULL,
  ROLookup varbinary,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (RODbID) REFERENCES RODbs (RODbID) ON DELETE CASCADE
);

CREATE TABLE ROImages (
  ImageID INTEGER PRIMARY KEY AUTOINCREMENT,
  RODbID int NOT NULL,
  FileName nvarchar,
  Content varbinary,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (RODbID) REFERENCES RODbs (RODbID) ON DELETE CASCADE
);

CREATE TABLE Figures (
  FigureID INTEGER PRIMARY KEY AUTOINCREMENT,
  ROFstID int NOT NULL,
  ImageID int NOT NULL,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (ROFstID) REFERENCES ROFsts (ROFstID) ON DELETE CASCADE,
  FOREIGN KEY (ImageID) REFERENCES ROImages (ImageID) ON DELETE CASCADE
);

CREATE TABLE Associations (
  AssociationID INTEGER PRIMARY KEY AUTOINCREMENT,
  VersionID int NOT NULL,
  ROFstID int NOT NULL,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (VersionID) REFERENCES DocVersions (VersionID) ON DELETE CASCADE,
  FOREIGN KEY (ROFstID) REFERENCES ROFsts (ROFstID) ON DELETE CASCADE
);

CREATE TABLE RoUsages (
  ROUsageID INTEGER PRIMARY KEY AUTOINCREMENT,
  ContentID int NOT NULL,
  ROID nvarchar,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  RODbID int NOT NULL,
  LastChanged timestamp,
  FOREIGN KEY (ContentID) REFERENCES Contents (ContentID) ON DELETE CASCADE,
  FOREIGN KEY (RODbID) REFERENCES RODbs (RODbID)
);

CREATE TABLE DROUsages (
  DROUsageID INTEGER PRIMARY KEY AUTOINCREMENT,
  DocID int NOT NULL,
  ROID nvarchar,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  RODbID int NOT NULL,
  LastChanged timestamp,
  FOREIGN KEY (DocID) REFERENCES Documents (DocID) ON DELETE CASCADE,
  FOREIGN KEY (RODbID) REFERENCES RODbs (RODbID)
);

CREATE TABLE Groups (
  GID INTEGER PRIMARY KEY AUTOINCREMENT,
  GroupName nvarchar,
  GroupType int,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UsrID nvarchar,
  LastChanged timestamp
);

CREATE TABLE Roles (
  RID INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Title nvarchar,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UsrID nvarchar,
  LastChanged timestamp
);

CREATE TABLE Users (
  UID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserID nvarchar,
  FirstName nvarchar,
  MiddleName nvarchar,
  LastName nvarchar,
  Suffix nvarchar,
  CourtesyTitle nvarchar,
  PhoneNumber nvarchar,
  CFGName nvarchar,
  UserLogin nvarchar,
  UserName nvarchar,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UsrID nvarchar,
  LastChanged timestamp
);

CREATE TABLE Assignments (
  AID INTEGER PRIMARY KEY AUTOINCREMENT,
  GID int NOT NULL,
  RID int NOT NULL,
  FolderID int NOT NULL,
  StartDate datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  EndDate datetime,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UsrID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (GID) REFERENCES Groups (GID) ON DELETE CASCADE,
  FOREIGN KEY (RID) REFERENCES Roles (RID) ON DELETE CASCADE,
  FOREIGN KEY (FolderID) REFERENCES Folders (FolderID) ON DELETE CASCADE
);

CREATE TABLE Memberships (
  UGID INTEGER PRIMARY KEY AUTOINCREMENT,
  UID int NOT NULL,
  GID int NOT NULL,
  StartDate datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  EndDate datetime,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UsrID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (UID) REFERENCES Users (UID) ON DELETE CASCADE,
  FOREIGN KEY (GID) REFERENCES Groups (GID) ON DELETE CASCADE
);

CREATE TABLE Permissions (
  PID INTEGER PRIMARY KEY AUTOINCREMENT,
  RID int NOT NULL,
  PermLevel int NOT NULL,
  VersionType int NOT NULL,
  PermValue int NOT NULL,
  PermAD int NOT NULL,
  StartDate datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  EndDate datetime,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UsrID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (RID) REFERENCES Roles (RID) ON DELETE CASCADE
);

CREATE TABLE Stages (
  StageID INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Description nvarchar,
  IsApproved int NOT NULL,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp
);

CREATE TABLE Revisions (
  RevisionID INTEGER PRIMARY KEY AUTOINCREMENT,
  ItemID int NOT NULL,
  TypeID int NOT NULL,
  RevisionNumber nvarchar,
  RevisionDate datetime,
  Notes ntext,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (ItemID) REFERENCES Items (ItemID) ON DELETE CASCADE
);

CREATE TABLE Checks (
  CheckID INTEGER PRIMARY KEY AUTOINCREMENT,
  RevisionID int NOT NULL,
  StageID int NOT NULL,
  ConsistencyChecks ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (RevisionID) REFERENCES Revisions (RevisionID) ON DELETE CASCADE,
  FOREIGN KEY (StageID) REFERENCES Stages (StageID)
);

CREATE TABLE Versions (
  VersionID INTEGER PRIMARY KEY AUTOINCREMENT,
  RevisionID int NOT NULL,
  StageID int NOT NULL,
  PDF varbinary,
  SummaryPDF varbinary,
  ApprovedXML ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  LastChanged timestamp,
  FOREIGN KEY (RevisionID) REFERENCES Revisions (RevisionID) ON DELETE CASCADE,
  FOREIGN KEY (StageID) REFERENCES Stages (StageID)
);

CREATE TABLE Sessions (
  SessionID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserID nvarchar,
  DTSDtart datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  DTSEnd datetime,
  DTSActivity datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  MachineName nvarchar,
  ProcessID int NOT NULL,
  LastContentChange bigint,
  LastChanged timestamp
);

CREATE TABLE Owners (
  OwnerID INTEGER PRIMARY KEY AUTOINCREMENT,
  SessionID int NOT NULL,
  OwnerType tinyint NOT NULL,
  OwnerItemID int NOT NULL,
  DTSStart datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  FOREIGN KEY (SessionID) REFERENCES Sessions (SessionID) ON DELETE CASCADE
);

CREATE TABLE AnnotationAudits (
  AuditID bigint PRIMARY KEY,
  AnnotationID int NOT NULL,
  ItemID int NOT NULL,
  TypeID int NOT NULL,
  RtfText ntext,
  SearchText ntext,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  DeleteStatus int NOT NULL DEFAULT 0
);

CREATE TABLE ContentAudits (
  AuditID bigint PRIMARY KEY,
  ContentID int NOT NULL,
  Number nvarchar,
  Text nvarchar,
  Type int,
  FormatID int,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  DeleteStatus int NOT NULL DEFAULT 0
);

CREATE TABLE DocumentAudits (
  AuditID bigint PRIMARY KEY,
  DocID int NOT NULL,
  LibTitle nvarchar,
  DocContent varbinary,
  DocAscii ntext,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  FileExtension nvarchar,
  DocPdf varbinary,
  DeleteStatus int NOT NULL DEFAULT 0
);

CREATE TABLE EntryAudits (
  AuditID bigint PRIMARY KEY,
  ContentID int NOT NULL,
  DocID int NOT NULL,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  DeleteStatus int NOT NULL DEFAULT 0
);

CREATE TABLE GridAudits (
  AuditID bigint PRIMARY KEY,
  ContentID int NOT NULL,
  Data ntext,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  ContentAuditID bigint,
  DeleteStatus int NOT NULL DEFAULT 0
);

CREATE TABLE ImageAudits (
  AuditID bigint PRIMARY KEY,
  ContentID int NOT NULL,
  ImageType int NOT NULL,
  FileName nvarchar,
  Data varbinary,
  Config ntext,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  DeleteStatus int NOT NULL DEFAULT 0
);

CREATE TABLE ItemAudits (
  AuditID bigint PRIMARY KEY,
  ItemID int NOT NULL,
  PreviousID int,
  ContentID int NOT NULL,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  DeleteStatus int NOT NULL DEFAULT 0
);

CREATE TABLE PartAudits (
  AuditID bigint PRIMARY KEY,
  ContentID int NOT NULL,
  FromType int NOT NULL,
  ItemID int NOT NULL,
  DTS datetime NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')),
  UserID nvarchar,
  DeleteStatus int NOT NULL DEFAULT 0
);

CREATE VIEW vConnections AS
SELECT t.*,
  (SELECT COUNT(*) FROM Folders c WHERE c.DBID = t.DBID) AS FolderCount
FROM Connections t;

CREATE VIEW vFormats AS
SELECT t.*,
  (SELECT COUNT(*) FROM Contents c WHERE c.FormatID = t.FormatID) AS ContentCount,
  (SELECT COUNT(*) FROM DocVersions c WHERE c.FormatID = t.FormatID) AS DocVersionCount,
  (SELECT COUNT(*) FROM Folders c WHERE c.FormatID = t.FormatID) AS FolderCount,
  (SELECT COUNT(*) FROM Formats c WHERE c.ParentID = t.FormatID AND c.FormatID <> c.ParentID) AS ChildCount
FROM Formats t;

CREATE VIEW vFolders AS
SELECT t.*,
  (SELECT COUNT(*) FROM Assignments c WHERE c.FolderID = t.FolderID) AS AssignmentCount,
  (SELECT COUNT(*) FROM DocVersions c WHERE c.FolderID = t.FolderID) AS DocVersionCount,
  (SELECT COUNT(*) FROM Folders c WHERE c.ParentID = t.FolderID AND c.FolderID <> c.ParentID) AS ChildCount,
  p1.Name AS Connection_Name,
  p1.Title AS Connection_Title,
  p1.ConnectionString AS Connection_ConnectionString,
  p1.ServerType AS Connection_ServerType,
  p1.Config AS Connection_Config,
  p1.DTS AS Connection_DTS,
  p1.UsrID AS Connection_UsrID
FROM Folders t
LEFT JOIN Connections p1 ON p1.DBID = t.DBID;

CREATE VIEW vContents AS
SELECT t.*,
  (SELECT COUNT(*) FROM Details c WHERE c.ContentID = t.ContentID) AS DetailCount,
  (SELECT COUNT(*) FROM Entries c WHERE c.ContentID = t.ContentID) AS EntryCount,
  (SELECT COUNT(*) FROM Grids c WHERE c.ContentID = t.ContentID) AS GridCount,
  (SELECT COUNT(*) FROM Images c WHERE c.ContentID = t.ContentID) AS ImageCount,
  (SELECT COUNT(*) FROM Items c WHERE c.ContentID = t.ContentID) AS ItemCount,
  (SELECT COUNT(*) FROM Parts c WHERE c.ContentID = t.ContentID) AS PartCount,
  (SELECT COUNT(*) FROM RoUsages c WHERE c.ContentID = t.ContentID) AS RoUsageCount,
  (SELECT COUNT(*) FROM Transitions c WHERE c.FromID = t.ContentID) AS TransitionCount,
  (SELECT COUNT(*) FROM ZContents c WHERE c.ContentID = t.ContentID) AS ZContentCount
FROM Contents t;

CREATE VIEW vItems AS
SELECT t.*,
  (SELECT COUNT(*) FROM Annotations c WHERE c.ItemID = t.ItemID) AS AnnotationCount,
  (SELECT COUNT(*) FROM DocVersions c WHERE c.ItemID = t.ItemID) AS DocVersionCount,
  (SELECT COUNT(*) FROM Items c WHERE c.PreviousID = t.ItemID) AS NextCount,
  (SELECT COUNT(*) FROM Parts c WHERE c.ItemID = t.ItemID) AS PartCount,
  (SELECT COUNT(*) FROM Transitions c WHERE c.RangeID = t.ItemID) AS Transition_RangeIDCount,
  (SELECT COUNT(*) FROM Transitions c WHERE c.ToID = t.ItemID) AS Transition_ToIDCount
FROM Items t;

CREATE VIEW vDocVersions AS
SELECT t.*,
  (SELECT COUNT(*) FROM Associations c WHERE c.VersionID = t.VersionID) AS AssociationCount,
  p0.ParentID AS Folder_ParentID,
  p0.DBID AS Folder_DBID,
  p0.Name AS Folder_Name,
  p0.Title AS Folder_Title,
  p0.ShortName AS Folder_ShortName,
  p0.FormatID AS Folder_FormatID,
  p0.ManualOrder AS Folder_ManualOrder,
  p0.Config AS Folder_Config,
  p0.DTS AS Folder_DTS,
  p0.UsrID AS Folder_UsrID,
  p1.PreviousID AS Item_PreviousID,
  p1.ContentID AS Item_ContentID,
  p1.DTS AS Item_DTS,
  p1.UserID AS Item_UserID
FROM DocVersions t
LEFT JOIN Folders p0 ON p0.FolderID = t.FolderID
LEFT JOIN Items p1 ON p1.ItemID = t.ItemID;

CREATE VIEW vParts AS
SELECT t.*,
  p0.Number AS Content_Number,
  p0.Text AS Content_Text,
  p0.Type AS Content_Type,
  p0.FormatID AS Content_FormatID,
  p0.Config AS Content_Config,
  p0.DTS AS Content_DTS,
  p0.UserID AS Content_UserID,
  p1.PreviousID AS Item_PreviousID,
  p1.ContentID AS Item_ContentID,
  p1.DTS AS Item_DTS,
  p1.UserID AS Item_UserID
FROM Parts t
LEFT JOIN Contents p0 ON p0.ContentID = t.ContentID
LEFT JOIN Items p1 ON p1.ItemID = t.ItemID;

CREATE VIEW vAnnotationTypes AS
SELECT t.*,
  (SELECT COUNT(*) FROM Annotations c WHERE c.TypeID = t.TypeID) AS AnnotationCount
FROM AnnotationTypes t;

CREATE VIEW vAnnotations AS
SELECT t.*,
  p0.PreviousID AS Item_PreviousID,
  p0.ContentID AS Item_ContentID,
  p0.DTS AS Item_DTS,
  p0.UserID AS Item_UserID,
  p1.Name AS AnnotationType_Name,
  p1.Config AS AnnotationType_Config,
  p1.DTS AS AnnotationType_DTS,
  p1.UserID AS AnnotationType_UserID
FROM Annotations t
LEFT JOIN Items p0 ON p0.ItemID = t.ItemID
LEFT JOIN AnnotationTypes p1 ON p1.TypeID = t.TypeID;

CREATE VIEW vDetails AS
SELECT t.*,
  p0.Number AS Content_Number,
  p0.Text AS Content_Text,
  p0.Type AS Content_Type,
  p0.FormatID AS Content_FormatID,
  p0.Config AS Content_Config,
  p0.DTS AS Content_DTS,
  p0.UserID AS Content_UserID
FROM Details t
LEFT JOIN Contents p0 ON p0.ContentID = t.ContentID;

CREATE VIEW vDocuments AS
SELECT t.*,
  (SELECT COUNT(*) FROM DROUsages c WHERE c.DocID = t.DocID) AS DROUsageCount,
  (SELECT COUNT(*) FROM Entries c WHERE c.DocID = t.DocID) AS EntryCount,
  (SELECT COUNT(*) FROM Pdfs c WHERE c.DocID = t.DocID) AS PdfCount
FROM Documents t;

CREATE VIEW vEntries AS
SELECT t.*,
  p0.Number AS Content_Number,
  p0.Text AS Content_Text,
  p0.Type AS Content_Type,
  p0.FormatID AS Content_FormatID,
  p0.Config AS Content_Config,
  p0.DTS AS Content_DTS,
  p0.UserID AS Content_UserID,
  p1.LibTitle AS Document_LibTitle,
  p1.DocContent AS Document_DocContent,
  p1.DocAscii AS Document_DocAscii,
  p1.Config AS Document_Config,
  p1.DTS AS Document_DTS,
  p1.UserID AS Document_UserID,
  p1.FileExtension AS Document_FileExtension
FROM Entries t
LEFT JOIN Contents p0 ON p0.ContentID = t.ContentID
LEFT JOIN Documents p1 ON p1.DocID = t.DocID;

CREATE VIEW vPdfs AS
SELECT t.*
FROM Pdfs t;

CREATE VIEW vGrids AS
SELECT t.*
FROM Grids t;

CREATE VIEW vImages AS
SELECT t.*
FROM Images t;

CREATE VIEW vZContents AS
SELECT t.*
FROM ZContents t;

CREATE VIEW vTransitions AS
SELECT t.*,
  (SELECT c.Text FROM Contents c WHERE c.ContentID = t.FromID) AS ContentText,
  p0.Number AS Content_Number,
  p0.Text AS Content_Text,
  p0.Type AS Content_Type,
  p0.FormatID AS Content_FormatID,
  p0.Config AS Content_Config,
  p0.DTS AS Content_DTS,
  p0.UserID AS Content_UserID,
  p1.PreviousID AS Item_ToID_PreviousID,
  p1.ContentID AS Item_ToID_ContentID,
  p1.DTS AS Item_ToID_DTS,
  p1.UserID AS Item_ToID_UserID,
  p2.PreviousID AS Item_RangeID_PreviousID,
  p2.ContentID AS Item_RangeID_ContentID,
  p2.DTS AS Item_RangeID_DTS,
  p2.UserID AS Item_RangeID_UserID
FROM Transitions t
LEFT JOIN Contents p0 ON p0.ContentID = t.FromID
LEFT JOIN Items p1 ON p1.ItemID = t.ToID
LEFT JOIN Items p2 ON p2.ItemID = t.RangeID;

CREATE VIEW vZTransitions AS
SELECT t.*
FROM ZTransitions t;

CREATE VIEW vRODbs AS
SELECT t.*,
  (SELECT COUNT(*) FROM DROUsages c WHERE c.RODbID = t.RODbID) AS DROUsageCount,
  (SELECT COUNT(*) FROM ROFsts c WHERE c.RODbID = t.RODbID) AS ROFstCount,
  (SELECT COUNT(*) FROM ROImages c WHERE c.RODbID = t.RODbID) AS ROImageCount,
  (SELECT COUNT(*) FROM RoUsages c WHERE c.RODbID = t.RODbID) AS RoUsageCount
FROM RODbs t;

CREATE VIEW vROFsts AS
SELECT t.*,
  (SELECT COUNT(*) FROM Associations c WHERE c.ROFstID = t.ROFstID) AS AssociationCount,
  (SELECT COUNT(*) FROM Figures c WHERE c.ROFstID = t.ROFstID) AS FigureCount,
  p0.ROName AS RODb_ROName,
  p0.FolderPath AS RODb_FolderPath,
  p0.DBConnectionString AS RODb_DBConnectionString,
  p0.Config AS RODb_Config,
  p0.DTS AS RODb_DTS,
  p0.UserID AS RODb_UserID
FROM ROFsts t
LEFT JOIN RODbs p0 ON p0.RODbID = t.RODbID;

CREATE VIEW vROImages AS
SELECT t.*,
  (SELECT COUNT(*) FROM Figures c WHERE c.ImageID = t.ImageID) AS FigureCount,
  p0.ROName AS RODb_ROName,
  p0.FolderPath AS RODb_FolderPath,
  p0.DBConnectionString AS RODb_DBConnectionString,
  p0.Config AS RODb_Config,
  p0.DTS AS RODb_DTS,
  p0.UserID AS RODb_UserID
FROM ROImages t
LEFT JOIN RODbs p0 ON p0.RODbID = t.RODbID;

CREATE VIEW vFigures AS
SELECT t.*,
  p0.RODbID AS ROFst_RODbID,
  p0.ROLookup AS ROFst_ROLookup,
  p0.Config AS ROFst_Config,
  p0.DTS AS ROFst_DTS,
  p0.UserID AS ROFst_UserID,
  p1.RODbID AS ROImage_RODbID,
  p1.FileName AS ROImage_FileName,
  p1.Content AS ROImage_Content,
  p1.Config AS ROImage_Config,
  p1.DTS AS ROImage_DTS,
  p1.UserID AS ROImage_UserID
FROM Figures t
LEFT JOIN ROFsts p0 ON p0.ROFstID = t.ROFstID
LEFT JOIN ROImages p1 ON p1.ImageID = t.ImageID;

CREATE VIEW vAssociations AS
SELECT t.*,
  p0.FolderID AS DocVersion_FolderID,
  p0.VersionType AS DocVersion_VersionType,
  p0.Name AS DocVersion_Name,
  p0.Title AS DocVersion_Title,
  p0.ItemID AS DocVersion_ItemID,
  p0.FormatID AS DocVersion_FormatID,
  p0.Config AS DocVersion_Config,
  p0.DTS AS DocVersion_DTS,
  p0.UserID AS DocVersion_UserID,
  p1.RODbID AS ROFst_RODbID,
  p1.ROLookup AS ROFst_ROLookup,
  p1.Config AS ROFst_Config,
  p1.DTS AS ROFst_DTS,
  p1.UserID AS ROFst_UserID
FROM Associations t
LEFT JOIN DocVersions p0 ON p0.VersionID = t.VersionID
LEFT JOIN ROFsts p1 ON p1.ROFstID = t.ROFstID;

CREATE VIEW vRoUsages AS
SELECT t.*,
  p0.Number AS Content_Number,
  p0.Text AS Content_Text,
  p0.Type AS Content_Type,
  p0.FormatID AS Content_FormatID,
  p0.Config AS Content_Config,
  p0.DTS AS Content_DTS,
  p0.UserID AS Content_UserID,
  p1.ROName AS RODb_ROName,
  p1.FolderPath AS RODb_FolderPath,
  p1.DBConnectionString AS RODb_DBConnectionString,
  p1.Config AS RODb_Config,
  p1.DTS AS RODb_DTS,
  p1.UserID AS RODb_UserID
FROM RoUsages t
LEFT JOIN Contents p0 ON p0.ContentID = t.ContentID
LEFT JOIN RODbs p1 ON p1.RODbID = t.RODbID;

CREATE VIEW vDROUsages AS
SELECT t.*,
  p0.LibTitle AS Document_LibTitle,
  p0.DocContent AS Document_DocContent,
  p0.DocAscii AS Document_DocAscii,
  p0.Config AS Document_Config,
  p0.DTS AS Document_DTS,
  p0.UserID AS Document_UserID,
  p0.FileExtension AS Document_FileExtension,
  p1.ROName AS RODb_ROName,
  p1.FolderPath AS RODb_FolderPath,
  p1.DBConnectionString AS RODb_DBConnectionString,
  p1.Config AS RODb_Config,
  p1.DTS AS RODb_DTS,
  p1.UserID AS RODb_UserID
FROM DROUsages t
LEFT JOIN Documents p0 ON p0.DocID = t.DocID
LEFT JOIN RODbs p1 ON p1.RODbID = t.RODbID;

CREATE VIEW vGroups AS
SELECT t.*,
  (SELECT COUNT(*) FROM Assignments c WHERE c.GID = t.GID) AS AssignmentCount,
  (SELECT COUNT(*) FROM Memberships c WHERE c.GID = t.GID) AS MembershipCount
FROM Groups t;

CREATE VIEW vRoles AS
SELECT t.*,
  (SELECT COUNT(*) FROM Assignments c WHERE c.RID = t.RID) AS AssignmentCount,
  (SELECT COUNT(*) FROM Permissions c WHERE c.RID = t.RID) AS PermissionCount
FROM Roles t;

CREATE VIEW vUsers AS
SELECT t.*,
  (SELECT COUNT(*) FROM Memberships c WHERE c.UID = t.UID) AS UserMembershipCount,
  (SELECT COUNT(*) FROM Memberships c WHERE c.UID = t.UID) AS MembershipCount
FROM Users t;

CREATE VIEW vAssignments AS
SELECT t.*,
  p0.GroupName AS Group_GroupName,
  p0.GroupType AS Group_GroupType,
  p0.Config AS Group_Config,
  p0.DTS AS Group_DTS,
  p0.UsrID AS Group_UsrID,
  p1.Name AS Role_Name,
  p1.Title AS Role_Title,
  p1.DTS AS Role_DTS,
  p1.UsrID AS Role_UsrID,
  p2.ParentID AS Folder_ParentID,
  p2.DBID AS Folder_DBID,
  p2.Name AS Folder_Name,
  p2.Title AS Folder_Title,
  p2.ShortName AS Folder_ShortName,
  p2.FormatID AS Folder_FormatID,
  p2.ManualOrder AS Folder_ManualOrder,
  p2.Config AS Folder_Config,
  p2.DTS AS Folder_DTS,
  p2.UsrID AS Folder_UsrID
FROM Assignments t
LEFT JOIN Groups p0 ON p0.GID = t.GID
LEFT JOIN Roles p1 ON p1.RID = t.RID
LEFT JOIN Folders p2 ON p2.FolderID = t.FolderID;

CREATE VIEW vMemberships AS
SELECT t.*,
  p0.UserID AS User_UserID,
  p0.FirstName AS User_FirstName,
  p0.MiddleName AS User_MiddleName,
  p0.LastName AS User_LastName,
  p0.Suffix AS User_Suffix,
  p0.CourtesyTitle AS User_CourtesyTitle,
  p0.PhoneNumber AS User_PhoneNumber,
  p0.CFGName AS User_CFGName,
  p0.UserLogin AS User_UserLogin,
  p0.UserName AS User_UserName,
  p0.Config AS User_Config,
  p0.DTS AS User_DTS,
  p0.UsrID AS User_UsrID,
  p1.GroupName AS Group_GroupName,
  p1.GroupType AS Group_GroupType,
  p1.Config AS Group_Config,
  p1.DTS AS Group_DTS,
  p1.UsrID AS Group_UsrID
FROM Memberships t
LEFT JOIN Users p0 ON p0.UID = t.UID
LEFT JOIN Groups p1 ON p1.GID = t.GID;

CREATE VIEW vPermissions AS
SELECT t.*,
  p0.Name AS Role_Name,
  p0.Title AS Role_Title,
  p0.DTS AS Role_DTS,
  p0.UsrID AS Role_UsrID
FROM Permissions t
LEFT JOIN Roles p0 ON p0.RID = t.RID;

CREATE VIEW vStages AS
SELECT t.*,
  (SELECT COUNT(*) FROM Checks c WHERE c.StageID = t.StageID) AS CheckCount,
  (SELECT COUNT(*) FROM Versions c WHERE c.StageID = t.StageID) AS VersionCount
FROM Stages t;

CREATE VIEW vRevisions AS
SELECT t.*,
  (SELECT COUNT(*) FROM Checks c WHERE c.RevisionID = t.RevisionID) AS CheckCount,
  (SELECT COUNT(*) FROM Versions c WHERE c.RevisionID = t.RevisionID) AS VersionCount,
  p0.PreviousID AS Item_PreviousID,
  p0.ContentID AS Item_ContentID,
  p0.DTS AS Item_DTS,
  p0.UserID AS Item_UserID
FROM Revisions t
LEFT JOIN Items p0 ON p0.ItemID = t.ItemID;

CREATE VIEW vChecks AS
SELECT t.*,
  p0.ItemID AS Revision_ItemID,
  p0.TypeID AS Revision_TypeID,
  p0.RevisionNumber AS Revision_RevisionNumber,
  p0.RevisionDate AS Revision_RevisionDate,
  p0.Notes AS Revision_Notes,
  p0.Config AS Revision_Config,
  p0.DTS AS Revision_DTS,
  p0.UserID AS Revision_UserID,
  p1.Name AS Stage_Name,
  p1.Description AS Stage_Description,
  p1.IsApproved AS Stage_IsApproved,
  p1.DTS AS Stage_DTS,
  p1.UserID AS Stage_UserID
FROM Checks t
LEFT JOIN Revisions p0 ON p0.RevisionID = t.RevisionID
LEFT JOIN Stages p1 ON p1.StageID = t.StageID;

CREATE VIEW vVersions AS
SELECT t.*,
  p0.ItemID AS Revision_ItemID,
  p0.TypeID AS Revision_TypeID,
  p0.RevisionNumber AS Revision_RevisionNumber,
  p0.RevisionDate AS Revision_RevisionDate,
  p0.Notes AS Revision_Notes,
  p0.Config AS Revision_Config,
  p0.DTS AS Revision_DTS,
  p0.UserID AS Revision_UserID,
  p1.Name AS Stage_Name,
  p1.Description AS Stage_Description,
  p1.IsApproved AS Stage_IsApproved,
  p1.DTS AS Stage_DTS,
  p1.UserID AS Stage_UserID
FROM Versions t
LEFT JOIN Revisions p0 ON p0.RevisionID = t.RevisionID
LEFT JOIN Stages p1 ON p1.StageID = t.StageID;

CREATE VIEW vSessions AS
SELECT t.*
FROM Sessions t;

CREATE VIEW vOwners AS
SELECT t.*
FROM Owners t;

CREATE VIEW vAnnotationAudits AS
SELECT a.*,
  CASE WHEN a.DeleteStatus > 0 THEN 'Deleted' WHEN a.AuditID = (SELECT MIN(b.AuditID) FROM AnnotationAudits b WHERE b.AnnotationID = a.AnnotationID) THEN 'Added' ELSE 'Changed' END AS ActionWhat,
  a.DTS AS ActionWhen,
  IFNULL((SELECT i.ContentID FROM Items i WHERE i.ItemID = a.ItemID), (SELECT MAX(x.ContentID) FROM ItemAudits x WHERE x.ItemID = a.ItemID)) AS IContentID
FROM AnnotationAudits a;

-- The path of every item that a doc version reaches, as the chronology and summary readers split it: the procedure,
-- the section and the step (its levels joined by dots, with the part it hangs from as ItemInfo.PathSegment names it),
-- separated by char(7); the levels that the item lies above are empty.
CREATE VIEW vItemPaths AS
WITH RECURSIVE t(ItemID, Kind, Proc, Sect, BaseStep, Prefix, Ordinal) AS (
  SELECT i.ItemID, 'P', TRIM(IFNULL(c.Number, '') || ' ' || IFNULL(c.Text, '')), '', '', '', 1
  FROM DocVersions d JOIN Items i ON i.ItemID = d.ItemID JOIN Contents c ON c.ContentID = i.ContentID
  UNION ALL
  SELECT n.ItemID, k.Kind, CASE WHEN k.Kind = 'P' THEN k.Seg ELSE t.Proc END, CASE WHEN k.Kind = 'S' THEN k.Seg WHEN k.Kind = 'P' THEN '' ELSE t.Sect END,
    t.BaseStep, t.Prefix, t.Ordinal + 1
  FROM t JOIN Items n ON n.PreviousID = t.ItemID
  JOIN (SELECT ContentID, CASE WHEN Type < 10000 THEN 'P' WHEN Type < 20000 THEN 'S' ELSE 'T' END AS Kind,
    TRIM(IFNULL(Number, '') || ' ' || IFNULL(Text, '')) AS Seg FROM Contents) k ON k.ContentID = n.ContentID
  UNION ALL
  SELECT p.ItemID, k.Kind, t.Proc, CASE WHEN k.Kind = 'S' THEN k.Seg ELSE t.Sect END,
    CASE WHEN t.Kind = 'T' THEN t.BaseStep || CASE WHEN t.BaseStep = '' THEN '' ELSE '.' END || t.Prefix || t.Ordinal ELSE '' END,
    CASE p.FromType WHEN 4 THEN 'Caution ' WHEN 5 THEN 'Note ' WHEN 6 THEN 'RNO ' WHEN 7 THEN 'Table ' WHEN 8 THEN 'SupInfo ' ELSE '' END, 1
  FROM t JOIN Items i ON i.ItemID = t.ItemID JOIN Parts p ON p.ContentID = i.ContentID JOIN Items n ON n.ItemID = p.ItemID
  JOIN (SELECT ContentID, CASE WHEN Type < 10000 THEN 'P' WHEN Type < 20000 THEN 'S' ELSE 'T' END AS Kind,
    TRIM(IFNULL(Number, '') || ' ' || IFNULL(Text, '')) AS Seg FROM Contents) k ON k.ContentID = n.ContentID
)
SELECT ItemID, CASE WHEN Proc = '' THEN CAST(ItemID AS TEXT) ELSE Proc END || char(7) || Sect || char(7)
  || CASE WHEN Kind = 'T' THEN BaseStep || CASE WHEN BaseStep = '' THEN '' ELSE '.' END || Prefix || Ordinal ELSE '' END AS Path
FROM t
GROUP BY ItemID;

-- An item that no doc version reaches any more (deleted) keeps its number as its step.
CREATE VIEW vContentAudits AS
SELECT a.*, IFNULL(p.Path, 'Deleted' || char(7) || char(7) || IFNULL(a.Number, '')) AS Path,
  CASE WHEN a.Type IS NULL THEN '' WHEN a.Type < 10000 THEN 'Procedure' WHEN a.Type < 20000 THEN 'Section' ELSE 'Step' END AS TypeName
FROM (SELECT a.*,
  CASE WHEN a.DeleteStatus > 0 THEN 'Deleted' WHEN a.AuditID = (SELECT MIN(b.AuditID) FROM ContentAudits b WHERE b.ContentID = a.ContentID) THEN 'Added' ELSE 'Changed' END AS ActionWhat,
  a.DTS AS ActionWhen,
  IFNULL((SELECT MIN(i.ItemID) FROM Items i WHERE i.ContentID = a.ContentID), (SELECT MAX(x.ItemID) FROM ItemAudits x WHERE x.ContentID = a.ContentID)) AS ItemID
  FROM ContentAudits a) a LEFT JOIN vItemPaths p ON p.ItemID = a.ItemID;

CREATE VIEW vDocumentAudits AS
SELECT a.*,
  CASE WHEN a.DeleteStatus > 0 THEN 'Deleted' WHEN a.AuditID = (SELECT MIN(b.AuditID) FROM DocumentAudits b WHERE b.DocID = a.DocID) THEN 'Added' ELSE 'Changed' END AS ActionWhat,
  a.DTS AS ActionWhen
FROM DocumentAudits a;

CREATE VIEW vEntryAudits AS
SELECT a.*,
  CASE WHEN a.DeleteStatus > 0 THEN 'Deleted' WHEN a.AuditID = (SELECT MIN(b.AuditID) FROM EntryAudits b WHERE b.ContentID = a.ContentID) THEN 'Added' ELSE 'Changed' END AS ActionWhat,
  a.DTS AS ActionWhen
FROM EntryAudits a;

CREATE VIEW vGridAudits AS
SELECT a.*,
  CASE WHEN a.DeleteStatus > 0 THEN 'Deleted' WHEN a.AuditID = (SELECT MIN(b.AuditID) FROM GridAudits b WHERE b.ContentID = a.ContentID) THEN 'Added' ELSE 'Changed' END AS ActionWhat,
  a.DTS AS ActionWhen
FROM GridAudits a;

CREATE VIEW vImageAudits AS
SELECT a.*,
  CASE WHEN a.DeleteStatus > 0 THEN 'Deleted' WHEN a.AuditID = (SELECT MIN(b.AuditID) FROM ImageAudits b WHERE b.ContentID = a.ContentID) THEN 'Added' ELSE 'Changed' END AS ActionWhat,
  a.DTS AS ActionWhen
FROM ImageAudits a;

CREATE VIEW vItemAudits AS
SELECT a.*,
  CASE WHEN a.DeleteStatus > 0 THEN 'Deleted' WHEN a.AuditID = (SELECT MIN(b.AuditID) FROM ItemAudits b WHERE b.ItemID = a.ItemID) THEN 'Added' ELSE 'Changed' END AS ActionWhat,
  a.DTS AS ActionWhen,
  0 AS Level,
  CASE WHEN (SELECT b.Type FROM ContentAudits b WHERE b.ContentID = a.ContentID ORDER BY b.AuditID DESC LIMIT 1) IS NULL THEN '' WHEN (SELECT b.Type FROM ContentAudits b WHERE b.ContentID = a.ContentID ORDER BY b.AuditID DESC LIMIT 1) < 10000 THEN 'Procedure' WHEN (SELECT b.Type FROM ContentAudits b WHERE b.ContentID = a.ContentID ORDER BY b.AuditID DESC LIMIT 1) < 20000 THEN 'Section' ELSE 'Step' END AS ItemType
FROM ItemAudits a;

CREATE VIEW vPartAudits AS
SELECT a.*,
  CASE WHEN a.DeleteStatus > 0 THEN 'Deleted' WHEN a.AuditID = (SELECT MIN(b.AuditID) FROM PartAudits b WHERE b.ContentID = a.ContentID) THEN 'Added' ELSE 'Changed' END AS ActionWhat,
  a.DTS AS ActionWhen
FROM PartAudits a;

-- One row: the date the procedures were last revised (vesp_GetSQLCodeRevision), whether the change manager keeps audits,
-- the last DeleteStatus given to a delete, and the one that the delete now running gives every row it removes (NULL: each
-- delete of a row takes the next number).
CREATE TABLE DatabaseInfo (
  SQLCodeRevision datetime NOT NULL,
  ChangeManager int NOT NULL DEFAULT 1,
  LastDeleteID int NOT NULL DEFAULT 0,
  CurrentDeleteID int
);

-- Work table of PasteDocVersionChild: each copied item and content with its copy's key.
CREATE TABLE PasteMap (
  Seq int NOT NULL,
  OldItemID int NOT NULL,
  OldContentID int NOT NULL,
  NewItemID int,
  NewContentID int,
  IsRoot int NOT NULL
);

-- An item with its content, as the item tree and the searches send them: the item's columns and counts, its content's
-- columns (unprefixed where the item has none of that name, and all with Content_) and the content's counts.
CREATE VIEW vItemRows AS
SELECT i.ItemID, i.PreviousID, i.ContentID, i.DTS, i.UserID, i.LastChanged,
  i.AnnotationCount, i.DocVersionCount, i.NextCount, i.PartCount AS ItemPartCount, i.Transition_RangeIDCount, i.Transition_ToIDCount,
  c.Number, c.Text, c.Type, c.FormatID, c.Config,
  c.Number AS Content_Number, c.Text AS Content_Text, c.Type AS Content_Type, c.FormatID AS Content_FormatID,
  c.Config AS Content_Config, c.DTS AS Content_DTS, c.UserID AS Content_UserID, c.LastChanged AS Content_LastChanged,
  c.DetailCount, c.EntryCount, c.GridCount, c.ImageCount, c.ItemCount, c.PartCount, c.PartCount AS ContentPartCount,
  c.RoUsageCount, c.TransitionCount, c.ZContentCount
FROM vItems i JOIN vContents c ON c.ContentID = i.ContentID;

-- Every item that a doc version reaches: its doc version, its procedure (ProcID), its parent item, the part it hangs from
-- (FromType, E_FromType), its depth (1 = procedure) and its place.
CREATE VIEW vItemTree AS
WITH RECURSIVE t(VersionID, ProcID, ItemID, ParentID, FromType, Level, Ordinal) AS (
  SELECT d.VersionID, d.ItemID, d.ItemID, 0, 1, 1, 0 FROM DocVersions d WHERE d.ItemID IS NOT NULL
  UNION ALL
  SELECT t.VersionID, CASE WHEN t.Level = 1 THEN n.ItemID ELSE t.ProcID END, n.ItemID, t.ParentID, t.FromType, t.Level, t.Ordinal + 1
  FROM t JOIN Items n ON n.PreviousID = t.ItemID
  UNION ALL
  SELECT t.VersionID, t.ProcID, p.ItemID, t.ItemID, p.FromType, t.Level + 1, 0
  FROM t JOIN Items i ON i.ItemID = t.ItemID JOIN Parts p ON p.ContentID = i.ContentID
)
SELECT * FROM t;

-- Work tables of DeleteItemAndChildren (the items and contents it removes), MoveItem and RestoreDeletedItem (where an item goes).
CREATE TABLE DeleteMap (
  ItemID int NOT NULL,
  ContentID int NOT NULL
);
CREATE TABLE MoveWork (
  ItemID int NOT NULL,
  Head int,
  NewHead int,
  Target int
);

-- Audits, while the change manager is on: every insert and change of a row is kept with DeleteStatus 0; a delete keeps the
-- last state with its delete's DeleteStatus (DatabaseInfo).

CREATE TRIGGER Annotations_Audit_Insert AFTER INSERT ON Annotations WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO AnnotationAudits (AuditID, AnnotationID, ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM AnnotationAudits), NEW.AnnotationID, NEW.ItemID, NEW.TypeID, NEW.RtfText, NEW.SearchText, NEW.Config, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Annotations_Audit_Update AFTER UPDATE OF ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID ON Annotations WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO AnnotationAudits (AuditID, AnnotationID, ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM AnnotationAudits), NEW.AnnotationID, NEW.ItemID, NEW.TypeID, NEW.RtfText, NEW.SearchText, NEW.Config, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Annotations_Audit_Delete AFTER DELETE ON Annotations WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1 WHERE CurrentDeleteID IS NULL;
  INSERT INTO AnnotationAudits (AuditID, AnnotationID, ItemID, TypeID, RtfText, SearchText, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM AnnotationAudits), OLD.AnnotationID, OLD.ItemID, OLD.TypeID, OLD.RtfText, OLD.SearchText, OLD.Config, OLD.DTS, OLD.UserID, (SELECT IFNULL(CurrentDeleteID, LastDeleteID) FROM DatabaseInfo));
END;

CREATE TRIGGER Contents_Audit_Insert AFTER INSERT ON Contents WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO ContentAudits (AuditID, ContentID, Number, Text, Type, FormatID, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ContentAudits), NEW.ContentID, NEW.Number, NEW.Text, NEW.Type, NEW.FormatID, NEW.Config, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Contents_Audit_Update AFTER UPDATE OF Number, Text, Type, FormatID, Config, DTS, UserID ON Contents WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO ContentAudits (AuditID, ContentID, Number, Text, Type, FormatID, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ContentAudits), NEW.ContentID, NEW.Number, NEW.Text, NEW.Type, NEW.FormatID, NEW.Config, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Contents_Audit_Delete AFTER DELETE ON Contents WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1 WHERE CurrentDeleteID IS NULL;
  INSERT INTO ContentAudits (AuditID, ContentID, Number, Text, Type, FormatID, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ContentAudits), OLD.ContentID, OLD.Number, OLD.Text, OLD.Type, OLD.FormatID, OLD.Config, OLD.DTS, OLD.UserID, (SELECT IFNULL(CurrentDeleteID, LastDeleteID) FROM DatabaseInfo));
END;

CREATE TRIGGER Documents_Audit_Insert AFTER INSERT ON Documents WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO DocumentAudits (AuditID, DocID, LibTitle, DocContent, DocAscii, Config, DTS, UserID, FileExtension, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM DocumentAudits), NEW.DocID, NEW.LibTitle, NEW.DocContent, NEW.DocAscii, NEW.Config, NEW.DTS, NEW.UserID, NEW.FileExtension, 0);
END;

CREATE TRIGGER Documents_Audit_Update AFTER UPDATE OF LibTitle, DocContent, DocAscii, Config, DTS, UserID, FileExtension ON Documents WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO DocumentAudits (AuditID, DocID, LibTitle, DocContent, DocAscii, Config, DTS, UserID, FileExtension, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM DocumentAudits), NEW.DocID, NEW.LibTitle, NEW.DocContent, NEW.DocAscii, NEW.Config, NEW.DTS, NEW.UserID, NEW.FileExtension, 0);
END;

CREATE TRIGGER Documents_Audit_Delete AFTER DELETE ON Documents WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1 WHERE CurrentDeleteID IS NULL;
  INSERT INTO DocumentAudits (AuditID, DocID, LibTitle, DocContent, DocAscii, Config, DTS, UserID, FileExtension, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM DocumentAudits), OLD.DocID, OLD.LibTitle, OLD.DocContent, OLD.DocAscii, OLD.Config, OLD.DTS, OLD.UserID, OLD.FileExtension, (SELECT IFNULL(CurrentDeleteID, LastDeleteID) FROM DatabaseInfo));
END;

CREATE TRIGGER Entries_Audit_Insert AFTER INSERT ON Entries WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO EntryAudits (AuditID, ContentID, DocID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM EntryAudits), NEW.ContentID, NEW.DocID, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Entries_Audit_Update AFTER UPDATE OF DocID, DTS, UserID ON Entries WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO EntryAudits (AuditID, ContentID, DocID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM EntryAudits), NEW.ContentID, NEW.DocID, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Entries_Audit_Delete AFTER DELETE ON Entries WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1 WHERE CurrentDeleteID IS NULL;
  INSERT INTO EntryAudits (AuditID, ContentID, DocID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM EntryAudits), OLD.ContentID, OLD.DocID, OLD.DTS, OLD.UserID, (SELECT IFNULL(CurrentDeleteID, LastDeleteID) FROM DatabaseInfo));
END;

CREATE TRIGGER Grids_Audit_Insert AFTER INSERT ON Grids WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO GridAudits (AuditID, ContentID, Data, Config, DTS, UserID, DeleteStatus, ContentAuditID)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM GridAudits), NEW.ContentID, NEW.Data, NEW.Config, NEW.DTS, NEW.UserID, 0, (SELECT MAX(AuditID) FROM ContentAudits WHERE ContentID = NEW.ContentID));
END;

CREATE TRIGGER Grids_Audit_Update AFTER UPDATE OF Data, Config, DTS, UserID ON Grids WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO GridAudits (AuditID, ContentID, Data, Config, DTS, UserID, DeleteStatus, ContentAuditID)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM GridAudits), NEW.ContentID, NEW.Data, NEW.Config, NEW.DTS, NEW.UserID, 0, (SELECT MAX(AuditID) FROM ContentAudits WHERE ContentID = NEW.ContentID));
END;

CREATE TRIGGER Grids_Audit_Delete AFTER DELETE ON Grids WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1 WHERE CurrentDeleteID IS NULL;
  INSERT INTO GridAudits (AuditID, ContentID, Data, Config, DTS, UserID, DeleteStatus, ContentAuditID)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM GridAudits), OLD.ContentID, OLD.Data, OLD.Config, OLD.DTS, OLD.UserID, (SELECT IFNULL(CurrentDeleteID, LastDeleteID) FROM DatabaseInfo), (SELECT MAX(AuditID) FROM ContentAudits WHERE ContentID = OLD.ContentID));
END;

CREATE TRIGGER Images_Audit_Insert AFTER INSERT ON Images WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO ImageAudits (AuditID, ContentID, ImageType, FileName, Data, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ImageAudits), NEW.ContentID, NEW.ImageType, NEW.FileName, NEW.Data, NEW.Config, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Images_Audit_Update AFTER UPDATE OF ImageType, FileName, Data, Config, DTS, UserID ON Images WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO ImageAudits (AuditID, ContentID, ImageType, FileName, Data, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ImageAudits), NEW.ContentID, NEW.ImageType, NEW.FileName, NEW.Data, NEW.Config, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Images_Audit_Delete AFTER DELETE ON Images WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1 WHERE CurrentDeleteID IS NULL;
  INSERT INTO ImageAudits (AuditID, ContentID, ImageType, FileName, Data, Config, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ImageAudits), OLD.ContentID, OLD.ImageType, OLD.FileName, OLD.Data, OLD.Config, OLD.DTS, OLD.UserID, (SELECT IFNULL(CurrentDeleteID, LastDeleteID) FROM DatabaseInfo));
END;

CREATE TRIGGER Items_Audit_Insert AFTER INSERT ON Items WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO ItemAudits (AuditID, ItemID, PreviousID, ContentID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ItemAudits), NEW.ItemID, NEW.PreviousID, NEW.ContentID, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Items_Audit_Update AFTER UPDATE OF PreviousID, ContentID, DTS, UserID ON Items WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO ItemAudits (AuditID, ItemID, PreviousID, ContentID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ItemAudits), NEW.ItemID, NEW.PreviousID, NEW.ContentID, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Items_Audit_Delete AFTER DELETE ON Items WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1 WHERE CurrentDeleteID IS NULL;
  INSERT INTO ItemAudits (AuditID, ItemID, PreviousID, ContentID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ItemAudits), OLD.ItemID, OLD.PreviousID, OLD.ContentID, OLD.DTS, OLD.UserID, (SELECT IFNULL(CurrentDeleteID, LastDeleteID) FROM DatabaseInfo));
END;

CREATE TRIGGER Parts_Audit_Insert AFTER INSERT ON Parts WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO PartAudits (AuditID, ContentID, FromType, ItemID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM PartAudits), NEW.ContentID, NEW.FromType, NEW.ItemID, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Parts_Audit_Update AFTER UPDATE OF ItemID, DTS, UserID ON Parts WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  INSERT INTO PartAudits (AuditID, ContentID, FromType, ItemID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM PartAudits), NEW.ContentID, NEW.FromType, NEW.ItemID, NEW.DTS, NEW.UserID, 0);
END;

CREATE TRIGGER Parts_Audit_Delete AFTER DELETE ON Parts WHEN (SELECT ChangeManager FROM DatabaseInfo) = 1 BEGIN
  UPDATE DatabaseInfo SET LastDeleteID = LastDeleteID + 1 WHERE CurrentDeleteID IS NULL;
  INSERT INTO PartAudits (AuditID, ContentID, FromType, ItemID, DTS, UserID, DeleteStatus)
  VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM PartAudits), OLD.ContentID, OLD.FromType, OLD.ItemID, OLD.DTS, OLD.UserID, (SELECT IFNULL(CurrentDeleteID, LastDeleteID) FROM DatabaseInfo));
END;
