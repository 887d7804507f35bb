-- What a new main database holds for the program's first start: the database's info row, the default connection, the base
-- format (FormatID 1, its own parent) with its plant-format XML, the top folder (FolderID 1, its own parent) that uses it,
-- (its Config says a new database has no RO images left to compress), the roles that UserInfo asks for, the Administrators
-- group (group 1: the security dialog's default group for new users) with the Administrator role on the top folder, the annotation
-- type that DisplayText asks for by name, and the approval stages the approval dialog lists. Revision types are an enum in
-- the code (Rev_Types) and need no rows.
INSERT INTO DatabaseInfo (SQLCodeRevision, ChangeManager, LastDeleteID) VALUES ('2026-12-13 00:00:00.000', 1, 0);

INSERT INTO Connections (DBID, Name, Title, ConnectionString, ServerType, Config, DTS, UsrID)
VALUES (1, 'Default', 'Default connection', '', 0, '', '2026-12-13 00:00:00.000', 'Admin');

-- The base format. Content types follow it: a procedure is 0, a section 10000 + its DocStyle's Index, a step 20000 + its
-- Step's Index. What a derived format leaves out it takes from its parent, so this one holds the defaults. PurchaseOptions
-- 0: no purchased options. The symbols, offered by the search panel, are the printable ones of Utils.SymbolListSteps as code
-- points.
INSERT INTO Formats (FormatID, ParentID, Name, Description, Data, GenMac, DTS, UserID)
VALUES (1, 1, 'Base', 'Base format', '<PlantFormat>
  <FormatData Name="Base" PurchaseOptions="0">
    <Font Family="Arial" Size="10" Style="None" CPI="12"/>
    <PrintData/>
    <ProcData><ChangeBarData DefaultCBLoc="0 0 0 0" ChangeBarMessage="None"/></ProcData>
    <SectData>
      <SectionNumber><Font Family="Arial" Size="10" Style="Bold"/></SectionNumber>
      <SectionHeader><Font Family="Arial" Size="10" Style="Bold"/></SectionHeader>
      <StepSectionData>
        <StepSectionLayoutData PMode="2"/>
        <StepSectionPrintData/>
      </StepSectionData>
    </SectData>
    <StepData>
      <Step Index="0" Type="Base"/>
      <Step Index="1" Type="High" ParentType="Base"><Font Style="Bold"/><StepEditData><TypeMenu InMenu="true" RnoInMenu="true"/></StepEditData></Step>
      <Step Index="2" Type="Substep" ParentType="Base"><StepEditData><TypeMenu InMenu="true" RnoInMenu="true"/></StepEditData></Step>
      <Step Index="3" Type="Caution" ParentType="Base"><TabData IdentEdit="CAUTION" IdentWidth="54"/><StepEditData><TypeMenu InMenu="true"/></StepEditData></Step>
      <Step Index="4" Type="Note" ParentType="Base"><TabData IdentEdit="NOTE" IdentWidth="54"/><StepEditData><TypeMenu InMenu="true"/></StepEditData></Step>
      <Step Index="5" Type="Table" ParentType="Base"/>
      <Step Index="6" Type="Figure" ParentType="Base"/>
      <Step Index="7" Type="Sequential" ParentType="Substep"><StepEditData><TypeMenu InMenu="true" RnoInMenu="true"/></StepEditData></Step>
      <Step Index="8" Type="AND" ParentType="Substep"><StepEditData><TypeMenu InMenu="true" RnoInMenu="true"/></StepEditData></Step>
      <Step Index="9" Type="OR" ParentType="Substep"><StepEditData><TypeMenu InMenu="true" RnoInMenu="true"/></StepEditData></Step>
      <Step Index="10" Type="RNOType" ParentType="Base"/>
      <Step Index="11" Type="Title" ParentType="Base"/>
      <Step Index="12" Type="Borderless" ParentType="Table"/>
      <Step Index="13" Type="RtfRaw" ParentType="Base"/>
    </StepData>
    <BoxData/>
    <TransData>
      <TransTypeData>
        <TransTypes Index="0" TransType="0" TransFormat="{Proc Num}" TransMenu="Procedure" TransUI="ProcMenu, ProcCur, ToProc, ToSets"/>
        <TransTypes Index="1" TransType="1" TransFormat="Step {First Step}" TransMenu="Step in this procedure" TransUI="ProcCur, SectCur, ToStp, ToSStp"/>
        <TransTypes Index="2" TransType="2" TransFormat="{Proc Num}, Step {First Step}" TransMenu="Step in another procedure" TransUI="ProcMenu, SectMenuStep, ToStp, ToSStp, ToSets"/>
      </TransTypeData>
    </TransData>
    <ROData/>
    <SymbolData>
      <Symbol Unicode="176" Desc="Degree"/>
      <Symbol Unicode="916" Desc="Delta"/>
      <Symbol Unicode="8805" Desc="Greater Than or Equal To"/>
      <Symbol Unicode="8804" Desc="Less Than or Equal To"/>
      <Symbol Unicode="177" Desc="Plus or Minus"/>
      <Symbol Unicode="931" Desc="Sigma"/>
      <Symbol Unicode="947" Desc="Gamma"/>
      <Symbol Unicode="189" Desc="One Half"/>
      <Symbol Unicode="9679" Desc="Solid Bullet"/>
      <Symbol Unicode="8776" Desc="Approximately Equal"/>
      <Symbol Unicode="8771" Desc="Similar or Equal"/>
      <Symbol Unicode="247" Desc="Division Symbol"/>
      <Symbol Unicode="8730" Desc="Square Root"/>
      <Symbol Unicode="961" Desc="Rho"/>
      <Symbol Unicode="960" Desc="Pi"/>
      <Symbol Unicode="956" Desc="Micro"/>
      <Symbol Unicode="948" Desc="Lower Case Delta"/>
      <Symbol Unicode="963" Desc="Lower Case Sigma"/>
      <Symbol Unicode="188" Desc="One Fourth"/>
      <Symbol Unicode="8709" Desc="Distinguished Zero"/>
      <Symbol Unicode="949" Desc="Epsilon"/>
      <Symbol Unicode="952" Desc="Theta"/>
      <Symbol Unicode="8857" Desc="Dot in Oval"/>
      <Symbol Unicode="964" Desc="Tau"/>
      <Symbol Unicode="9830" Desc="Diamond"/>
    </SymbolData>
  </FormatData>
  <PageStyles>
    <PageStyle Index="0" Name="Default">
      <Item Token="{PAGE}" Row="750" Col="300"/>
    </PageStyle>
  </PageStyles>
  <DocStyles>
    <DocStyle Index="0" Name="Procedure Steps" IsStepSection="true" PageStyle="0">
      <Layout TopMargin="72" FooterLength="3" LeftMargin="72" PageLength="648" PageWidth="468"/>
    </DocStyle>
    <DocStyle Index="1" Name="Word Document" PageStyle="0">
      <Layout TopMargin="72" FooterLength="3" LeftMargin="72" PageLength="648" PageWidth="468"/>
    </DocStyle>
  </DocStyles>
</PlantFormat>', '', '2026-12-13 00:00:00.000', 'Admin');

INSERT INTO Folders (FolderID, ParentID, DBID, Name, Title, ShortName, FormatID, ManualOrder, Config, DTS, UsrID)
VALUES (1, 1, 1, 'WELDAZA', 'WELDAZA', 'WELDAZA', 1, NULL, '<Config><Images zipped="True"/></Config>', '2026-12-13 00:00:00.000', 'Admin');

INSERT INTO Roles (RID, Name, Title, DTS, UsrID) VALUES
  (1, 'Administrator', 'Administrator', '2026-12-13 00:00:00.000', 'Admin'),
  (2, 'Set Administrator', 'Procedure set administrator', '2026-12-13 00:00:00.000', 'Admin'),
  (3, 'Writer', 'Writer', '2026-12-13 00:00:00.000', 'Admin'),
  (4, 'Reviewer', 'Reviewer', '2026-12-13 00:00:00.000', 'Admin'),
  (5, 'RO Editor', 'RO editor', '2026-12-13 00:00:00.000', 'Admin');
INSERT INTO Groups (GID, GroupName, GroupType, Config, DTS, UsrID)
VALUES (1, 'Administrators', 0, '', '2026-12-13 00:00:00.000', 'Admin');
INSERT INTO Assignments (AID, GID, RID, FolderID, StartDate, EndDate, DTS, UsrID)
VALUES (1, 1, 1, 1, '2026-12-13 00:00:00.000', NULL, '2026-12-13 00:00:00.000', 'Admin');

INSERT INTO AnnotationTypes (TypeID, Name, Config, DTS, UserID)
VALUES (1, 'Verification Required', '', '2026-12-13 00:00:00.000', 'Admin');

INSERT INTO Stages (StageID, Name, Description, IsApproved, DTS, UserID) VALUES
  (1, 'Review', 'Issued for review', 0, '2026-12-13 00:00:00.000', 'Admin'),
  (2, 'Approved', 'Approved for use', 1, '2026-12-13 00:00:00.000', 'Admin');
