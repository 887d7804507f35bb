/*
 * Runs a dialog that exports a folder or a single procedure, or imports a folder archive into a
 * folder or a procedure file into a procedure set. Each of the three constructors sets exactly one
 * of MyFolder, MyDocVersion or MyProcedure, and the button handlers branch on whichever one is
 * non-null. An import first fills shared maps: old to new item, content and library-document IDs,
 * and format IDs to names and back. It then adds the procedures, replays the pending transitions
 * and patches floating foldout references, and those fix-ups read the maps, so the maps must be
 * filled first. Extracted files and the transitions file are kept in a folder for each database
 * under the user's Documents folder, which is set up when the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using WELDAZA.CSLA.Library;
using Csla.Validation;
using log4net;
using Ionic.Zip;

namespace WELDAZA
{
	/// <summary>
	/// This dialog can be used to either export a Folder or Procedure, or import into a Folder or Procedure Set.
	/// The mode is passed to one of the constructors, which take the object to work on as an input parameter.
	/// </summary>
	public partial class dlgExportImport : System.Windows.Forms.Form
	{
        /// <summary>
        /// Held so an import can set DisablePing on the main form and route an overwrite's delete
        /// through the main form's tree delete handler.
        /// </summary>
        frmWELDAZA _MyFrmWELDAZA = null; // Used to disable 'ping'
        /// <summary>Allows us to get FrmWELDAZA properties</summary>
        public frmWELDAZA MyFrmWELDAZA
        {
            get { return _MyFrmWELDAZA; }
            set { _MyFrmWELDAZA = value; }
        }
        /// <summary>
        /// Set from the RO handling dialog when the imported procedure's RO folder differs from the
        /// one the procedure set already uses.
        /// </summary>
        private bool _ConvertROsToTextDuringImport = false;
        private bool _ConvertROsAndTransitionsToText = false;
        /// <summary>
        /// Cleared at the start of every import in btnDoImport_Click and read afterwards to add a
        /// note about converted links to the completion message.
        /// </summary>
        private bool _DidConvertTransitionsToText = false;
        private bool _DidConvertROsToText = false;

        /// <summary>
        /// Filled by ImportProcedureOverwrite from the delete's exception handler; it stays null
        /// when the delete succeeds.
        /// </summary>
        private ItemInfo _ExternalTransitionItem = null;
        /// <summary>
        /// This is set to a non-null value if a delete failed due to an external transition.
        /// </summary>
        public ItemInfo ExternalTransitionItem
        {
            get { return _ExternalTransitionItem; }
            set { _ExternalTransitionItem = value; }
        }

        /// <summary>
        /// Stays null when LoadImportDataDocument refuses a duplicate or fails before the folder is
        /// made, and btnDoImport_Click uses that to decide whether to report success.
        /// </summary>
        private FolderInfo _MyNewFolder;
        /// <summary>This is the new folder that was just imported.</summary>
        public FolderInfo MyNewFolder
        {
            get { return _MyNewFolder; }
        }
        
        private ProcedureInfo _MyNewProcedure;
        /// <summary>This is the Procedure that was just imported.</summary>
        public ProcedureInfo MyNewProcedure
        {
            get { return _MyNewProcedure; }
            set { _MyNewProcedure = value; }
        }
        # region Windows Controls

		private System.Windows.Forms.Panel pnlExport;
		private System.Windows.Forms.Panel pnlImport;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.TextBox txtExport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.TextBox txtImport;
		private System.Windows.Forms.Button btnDoExport;
		private System.Windows.Forms.Button btnDoImport;
		private System.Windows.Forms.ProgressBar pbExportStep;
		private System.Windows.Forms.Label lblExportStep;
		private System.Windows.Forms.ProgressBar pbExportSection;
		private System.Windows.Forms.Label lblExportSection;
		private System.Windows.Forms.ProgressBar pbExportProcedure;
		private System.Windows.Forms.Label lblExportProcedure;
		private System.Windows.Forms.ProgressBar pbImportStep;
		private System.Windows.Forms.Label lblImportStep;
		private System.Windows.Forms.ProgressBar pbImportSection;
		private System.Windows.Forms.Label lblImportSection;
		private System.Windows.Forms.ProgressBar pbImportProcedure;
		private System.Windows.Forms.Label lblImportProcedure;
		private System.Windows.Forms.OpenFileDialog ofd;
		private System.Windows.Forms.SaveFileDialog sfd;
        private Label lblExportStatus;
		private Label lblImportStatus;
		private Label lblExportTime;
		private Label lblImportTime;
        private Button btnCloseExport;
        private Button btnCloseImport;
        private CheckBox cbxExportAudits;
        private CheckBox cbxImportAudits;
        private System.ComponentModel.IContainer components = null;
		#endregion
        /// <summary>
        /// Keyed by the old item ID that has a floating foldout, with the old ID of the item it
        /// floats to as the value; FixFloatingFoldouts resolves both through the Old2New maps.
        /// </summary>
        private Dictionary<int, int> floatFoldout;
        /// <summary>
        /// Both format maps are rebuilt from the local format list before each procedure import:
        /// oldFormat goes from ID to name and newFormat from name back to ID.
        /// </summary>
        private Dictionary<int, string> oldFormat;
        private Dictionary<string, int> newFormat;
        private int oldRODbID;
        private int newRODbID;
        private string PEIPath;
        private string _MyMode;
        private DateTime MyStart;
        private Dictionary<int, byte[]> _DocReplace;
        /// <summary>
        /// Filled while items, contents and library documents are recreated, mapping each exported
        /// ID to the ID the new row received; FixSectionStart and FixFloatingFoldouts translate
        /// stored references through these maps.
        /// </summary>
        private Dictionary<int, int> Old2NewItem;
        private Dictionary<int, int> Old2NewContent;
        private Dictionary<int, int> Old2NewLibDoc;
        /// <summary>
        /// In the procedure imports this starts as an empty "transitions" root, is saved to
        /// transitions.xml under PEIPath and is handed to AddTransitions once every item exists.
        /// </summary>
        private XmlDocument PendingTransitions;
        private ProcedureInfo MyProcedure = null;
		private FolderInfo MyFolder = null;
        private DocVersionInfo MyDocVersion = null;
        XmlWriter MyWriter = null;
        ZipFile MyExpxZipFile = null;
        ZipFile MyImpxZipFile = null;
        bool successfullExport = true;
        private Dictionary<int, int> dicItemDepth = null;
        private string FromFolderName = string.Empty;
        private RODb MyRODb = null;

        /// <summary>
        /// Only creates the attribute on xd with its text set; the caller still has to attach it to
        /// an element.
        /// </summary>
        private XmlAttribute AddAttribute(XmlDocument xd, string name, string value)
        {
            XmlAttribute xa = xd.CreateAttribute(name);
            xa.InnerText = value;
            return xa;
        }
#region Constructor

        /// <summary>
        /// This constructor is used to instantiate a Folder Export/Import dialog
        /// </summary>
        /// <param name="mode">'Export' or 'Import'</param>
        /// <param name="folderInfo">A FolderInfo object to use as the folder where procedures are to be publised from or imported to</param>
        public dlgExportImport( string mode, FolderInfo folderInfo,frmWELDAZA myFrmWELDAZA)
        {
            // Set before InitializeComponent, so the folder is known by the time the Load event
            // runs; the title becomes, for example, "Export Dialog for Plant A".
            MyFrmWELDAZA = myFrmWELDAZA;
            _MyMode = mode;
            MyFolder = folderInfo;
            InitializeComponent();
            this.Text = mode + " Dialog for " + folderInfo.Name;
        }

        /// <summary>
        /// This constructor is used to instantiate a DocVersion Export/Import dialog
        /// </summary>
        /// <param name="mode">'Export' or 'Import'</param>
        /// <param name="docVersionInfo">A DocVersionInfo object to use as the Doc Version where procedures are to be publised from or imported to</param>
        public dlgExportImport( string mode, DocVersionInfo docVersionInfo, frmWELDAZA myFrmWELDAZA)
        {
            MyFrmWELDAZA = myFrmWELDAZA;
            _MyMode = mode;
            MyDocVersion = docVersionInfo;
            InitializeComponent();
            // Builds a title from both the procedure set and its parent folder, e.g. "Import
            // Dialog for Working Draft of Plant A".
            this.Text = mode + " Dialog for " + docVersionInfo.Name + " of " + docVersionInfo.MyFolder.Name;
        }

        /// <summary>
        /// This constructor is used to instantiate a Procedure Export/Import dialog
        /// </summary>
        /// <param name="mode">'Export' or 'Import'</param>
        /// <param name="procedureInfo">A ProcedureInfo object to use as the procdure that is to be published or imported</param>
        public dlgExportImport( string mode, ProcedureInfo procedureInfo, frmWELDAZA myFrmWELDAZA)
        {
            MyFrmWELDAZA = myFrmWELDAZA;
            _MyMode = mode;
            MyProcedure = procedureInfo;
            InitializeComponent();
            // The procedure form keys its title on the display number rather than on a name.
            this.Text = mode + " Dialog for " + procedureInfo.DisplayNumber;
        }
#endregion

#region form functions
		private void dlgExportImport_Load(object sender, EventArgs e)
		{
            // Gives each database its own working folder, e.g. Documents\WELDAZA\PEI_MyDb, which
            // is created when missing, so that both file dialogs and every later extract can rely
            // on it existing.
            PEIPath = Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + "\\WELDAZA\\PEI_"+Database.WELDAZA_SqlConnection.Database;
            if (!Directory.Exists(PEIPath)) Directory.CreateDirectory(PEIPath);

            // Both panels fill the form, and the mode only decides which one is brought to the
            // front; any mode text other than "export", compared without case, shows the import
            // panel.
            pnlExport.Dock = DockStyle.Fill;
			pnlImport.Dock = DockStyle.Fill;

            if (_MyMode.ToLower() == "export")
            {
                sfd.InitialDirectory = PEIPath;
                pnlExport.BringToFront();
            }
            else
            {
                ofd.InitialDirectory = PEIPath;
                pnlImport.BringToFront();
            }
            // Shrinks the form to half its designed height once a single panel is showing.
            this.Height /= 2;
		}

        private void SaveExportData()
        {
            // The document is only passed to ExportFolder here; this method never saves it itself.
            XmlDocument xDO = new XmlDocument();
            ExportFolder(xDO, MyFolder, "folder");
        }

		private void btnExport_Click(object sender, EventArgs e)
		{
			if (MyFolder != null)
			{
				// Suggests a name such as "MyDb-Plant A.expx", built from the active database and
				// the folder name.
				sfd.FileName=string.Format("{0}-{1}.expx",Database.ActiveDatabase,MyFolder.Name);
    			if(sfd.ShowDialog(this) == DialogResult.OK)
				{
				    if (sfd.FileName != string.Empty)
					{
					    txtExport.Text = sfd.FileName;
                        // Deletes any existing file and saves a new empty archive at the path, so
                        // the export starts with no old entries left over.
                        if(File.Exists(txtExport.Text)) File.Delete(txtExport.Text);
                        MyExpxZipFile = new ZipFile(txtExport.Text,System.Text.Encoding.UTF8);
                        MyExpxZipFile.Save();
					}
				}
			}
			else if (MyProcedure != null)
			{
				// Procedure exports skip the save dialog, and slashes in the number become
				// underscores so that it can be a file name: "AOP/1" gives PEIPath\AOP_1.pxml.
				txtExport.Text = string.Format("{0}\\{1}.pxml",PEIPath,
					MyProcedure.DisplayNumber.Replace("/", "_").Replace("\\", "_"));
			}
		}

		private void txtExport_TextChanged(object sender, EventArgs e)
		{
            // Export can start only once a target path is present, and the status label tracks
            // that.
            btnDoExport.Enabled = txtExport.TextLength > 0;
            if (btnDoExport.Enabled) lblExportStatus.Text = "Ready To Perform Export";
            else lblExportStatus.Text = "Awaiting Export File Name:";
		}

		private void btnDoExport_Click(object sender, EventArgs e)
		{
            // Browsing is locked once an export begins, so the target cannot change part way
            // through.
            btnExport.Enabled = false;
            string strComplete = "Finished Exporting:\n\n";
			if (MyFolder != null)
			{
                Cursor = Cursors.WaitCursor;
                MyStart = DateTime.Now;
                btnDoExport.Enabled = false;
                lblExportStatus.Text = "Performing Export";
				SaveExportData();
                // The elapsed time shown covers the whole export and is measured from MyStart, set
                // just above.
                TimeSpan tsEnd = System.DateTime.Now.Subtract(MyStart);
                lblExportStatus.Text = "Export Completed in " + tsEnd.ToString();
                Cursor = Cursors.Default;
                strComplete += MyFolder.Name;
			}
			else if (MyProcedure != null)
			{
                Cursor = Cursors.WaitCursor;
                MyStart = DateTime.Now;
                btnDoExport.Enabled = false;
                lblExportStatus.Text = "Performing Export";
                // A procedure export counts as a single unit on the procedure progress bar.
                pbExportProcedure.Maximum = 1;
                XmlDocument xDO = new XmlDocument();
                ExportItem(xDO, MyProcedure, "procedure");
                // The single procedure's XML goes straight to the .pxml path chosen in
                // btnExport_Click, with no archive involved.
                xDO.Save(txtExport.Text);
                TimeSpan tsEnd = System.DateTime.Now.Subtract(MyStart);
                lblExportStatus.Text = "Export Completed in " + tsEnd.ToString();
                Cursor = Cursors.Default;
            }

            // The message builds on the folder name appended above, and a false successfullExport
            // replaces the whole text.
            if (successfullExport) strComplete += MyProcedure;
            else strComplete = "Could not complete export";

            MessageBox.Show(strComplete,"Export",MessageBoxButtons.OK,MessageBoxIcon.Information);
            btnCloseExport.Enabled = true;
		}
		
		private void btnDoImport_Click(object sender, EventArgs e)
		{
            bool blnImported = false, blnCanceled = false;
            btnImport.Enabled = false;
            Cursor = Cursors.WaitCursor;
            MyStart = DateTime.Now;
            btnDoImport.Enabled = false;
            lblImportStatus.Text = "Performing Import";
            // Cleared here so that a second import run from the same dialog does not repeat an
            // earlier conversion note.
            _DidConvertTransitionsToText = false;
            _DidConvertROsToText = false;
			if(MyFolder != null)
			{
                // While the import runs, the change manager is turned off and pinging from the
                // main form is disabled; both are restored in the same order after the import
                // returns.
                TurnChangeManagerOff.Execute();
                MyFrmWELDAZA.DisablePing = true;
                bool blnOK = TryToLoadImportDataDocument();
                // LoadImportDataDocument points MyDocVersion at the new procedure set, so it is
                // cleared here to keep the procedure-set branch below from running on the folder
                // just imported.
                MyDocVersion = null;
                blnImported = blnOK && _MyNewFolder != null; // not when it failed, nor when it was refused (no folder)
                MyFrmWELDAZA.DisablePing = false;
                TurnChangeManagerOn.Execute();
			}
			if(MyDocVersion != null)
			{
                TurnChangeManagerOff.Execute();
                MyFrmWELDAZA.DisablePing = true;
                bool blnOK = TryToImportProcedure(ref blnImported, ref blnCanceled);  // need to know if import procedure was imported or canceled/no
                MyFrmWELDAZA.DisablePing = false;
                TurnChangeManagerOn.Execute();
                // A false result (an RO cancel, no RO folder, no folder picked, or an exception)
                // ends the handler here, before the cursor reset and the messages below.
                if (!blnOK) return;
                if (blnImported)
                {
                    TimeSpan tsEnd = System.DateTime.Now.Subtract(MyStart);
                    lblImportStatus.Text = "Import Completed in " + tsEnd.ToString();
                }
                else
                {
                    // enable it so they can try again
                    btnImport.Enabled = true;
                    btnDoImport.Enabled = true;
                }
			}
            Cursor = Cursors.Default;
            btnCloseImport.Enabled = true;
            string sConv;
            if (blnImported)
            {
                // Shows just the file name: the text after the last backslash, or the whole text
                // when there is none, since LastIndexOf gives -1 and the substring then starts at
                // 0.
                sConv = string.Format("Finished Importing:\n\n{0}", txtImport.Text.Substring(txtImport.Text.LastIndexOf("\\") + 1));
                if (_DidConvertTransitionsToText || _DidConvertROsToText)
                {
                    // Names what was converted: both kinds, or only transitions, or only
                    // referenced objects, depending on which flags are set.
                    string strConv = (_DidConvertTransitionsToText && _DidConvertROsToText) ?
                        "Transitions and Referenced Objects" : _DidConvertTransitionsToText ?
                        "Transitions" : "Referenced Objects";
                    sConv += string.Format("\n\n{0} converted to text.\n\nThe locations can be found by doing a Global Search for the \"Link Converted To Text\" annotation type", strConv);
                }
                MessageBox.Show(sConv, "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (blnCanceled)
            {
                MessageBox.Show(string.Format("Canceling the import of:\n\n{0}", txtImport.Text.Substring(txtImport.Text.LastIndexOf("\\") + 1)), "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Closing the dialog through the Close button's handler means the user does not
                // have to dismiss it again after canceling.
                btnCloseImport.PerformClick(); // so they won't have to cancel the import window especially if they imported more than 1 procedure and canceled out of the last one
            }
        }

        private bool TryToImportProcedure(ref bool isImported, ref bool canceledPressed)
        {
            try
            {
                // Any exception during the procedure import is shown, logged and closes the
                // dialog, and the false result stops btnDoImport_Click.
                return ImportProcedure(ref isImported, ref canceledPressed);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                _MyLog.Warn("Failed during Procedure Import", ex);
                Close();
                return false; // do not continue
            }
        }

        bool ImportProcedure(ref bool isImported, ref bool canceledPressed)
        {
            XmlDocument xd = new XmlDocument();
            // With no resolver set, loading fetches no external DTDs or entities named in the
            // file.
            xd.XmlResolver = null;
            xd.Load(txtImport.Text);
            pbImportProcedure.Maximum = 1;
            //Do RO Folder Checks
            // A procedure of a draft with no RO database is exported without them (ExportItem), and has no ROs to check.
            XmlNode xROPath = xd.DocumentElement.Attributes.GetNamedItem("rofolderpath");
            // When the root has no rofolderpath attribute, the folder path is null and both IDs
            // are 0, and the RODb ID and ROFst ID attributes are not read.
            string sROPath = xROPath == null ? null : xROPath.InnerText; 
            int iRODbID = xROPath == null ? 0 : int.Parse(xd.DocumentElement.Attributes.GetNamedItem("rodbid").InnerText);
            int iROFstID = xROPath == null ? 0 : int.Parse(xd.DocumentElement.Attributes.GetNamedItem("rofstid").InnerText);
            // A procedure set that already has RO associations keeps its RO database, namely the
            // one from its first association, and the user is asked only when the paths differ.
            if (MyDocVersion.DocVersionAssociationCount > 0) // if any existing ROs, just use ro of first
            {
                MyRODb = RODb.GetJustRoDb(MyDocVersion.DocVersionAssociations[0].MyROFst.MyRODb.RODbID);
                // For example, an export from D:\ROs\Unit1 imported into a set that uses
                // D:\ROs\Unit2 opens the dialog, where the user can cancel or choose to convert
                // ROs to text.
                if (sROPath != null && MyRODb.FolderPath != sROPath)
                {
                    dlgImpHowToHandleROs hro = new dlgImpHowToHandleROs();
                    hro.ImportedROFolder = sROPath;     
                    hro.WorkingDraftROFolder = MyRODb.FolderPath;
                    hro.ShowDialog(this);
                    if (hro.CancelImport)
                    {
                        Cursor = Cursors.Default;
                        btnImport.Enabled = true;
                        btnDoImport.Enabled = true;
                        return false;
                    }
                    _ConvertROsToTextDuringImport = hro.ConvertROsToText;
                }
                // Records the mapping from the exporting database's RODb ID to the local one, for
                // remapping RO links in the imported content.
                newRODbID = MyRODb.RODbID;
                oldRODbID = iRODbID;
            }
            else
            {
                List<string> LocalROFolders = new List<string>();
                RODbInfoList rodbs = RODbInfoList.Get();//ro folders defined for this PE
                foreach (RODbInfo ri in rodbs)
                {
                    // Three cases: the same path and ID are used as they are; the same path with
                    // another ID is looked up by path and remapped; any other RO folder that
                    // exists on disk is offered later as a choice.
                    if (ri.FolderPath == sROPath && ri.RODbID == iRODbID) // the exact RO folder from this PE machine has been found - check for ID too
                    {
                        MyRODb = RODb.GetJustRoDb(iRODbID);
                        newRODbID = oldRODbID = iRODbID;
                        break;
                    }
                    else if (ri.FolderPath == sROPath && ri.RODbID != iRODbID)// the RO folder found here is equal to the ROFolder that the other PE had in the xml export/import, but has diff ID
                    {
                        MyRODb = RODb.GetByFolderPath(sROPath);  
                        newRODbID = MyRODb.RODbID;
                        oldRODbID = iRODbID;
                        break;
                    }
                    else
                    {
                        System.IO.DirectoryInfo Dir = new DirectoryInfo(ri.FolderPath);
                        if (Dir.Exists) LocalROFolders.Add(ri.FolderPath); // add it since it exists
                    }
                }

                // Nothing matched, so the user must pick one of the local RO folders that exist on
                // disk; if there are none, the import stops.
                if (MyRODb == null) // we didn't find to matches with RO folder and RODbID so we need to ask them which ROFolder to use or cancel import
                {
                    if (LocalROFolders.Count == 0)
                    {
                        MessageBox.Show("There has been no RO folder defined for this database.\r\n\r\nIn order to import a procedure, you need to assign a RO folder path.\r\n\r\nImport process will terminate.");
                        Cursor = Cursors.Default;
                        return false; // return from this import process
                    }
                    Cursor = Cursors.Default;
                    dlgPickROFolder dpr = new dlgPickROFolder();    
                    dpr.ImportedROFolder = sROPath;
                    dpr.LocalROFolders = LocalROFolders;
                    dpr.ShowDialog(this);
                    if ((dpr.SelectedROFolder ?? string.Empty) != string.Empty)
                    {
                        MyRODb = RODb.GetByFolderPath(dpr.SelectedROFolder);
                        RODbInfo ri = RODbInfo.Get(MyRODb.RODbID);
                        newRODbID = oldRODbID = MyRODb.RODbID;
                        ROFstInfo rofst = null;
                        // Takes the ROFst with the highest ROFstID for the chosen database.
                        foreach (ROFstInfo r in ri.RODbROFsts) if (rofst == null || r.ROFstID > rofst.ROFstID) rofst = r;
                        // Links the set to that ROFst and saves it, then resets and refreshes the
                        // cached associations so that MyDocVersion sees the new link.
                        using (DocVersion dv = MyDocVersion.Get())
                        {
                            using (ROFst myrofst = rofst.Get())
                            {
                                dv.DocVersionAssociations.Add(myrofst);
                                dv.Save();
                            }
                            dv.Reset_DocVersionAssociations();
                            MyDocVersion.RefreshDocVersionAssociations();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Since you did not pick an existing RO folder defined for this database, the import process will terminate.");
                        Close();
                        return false;
                    }
                }
            }
			
            //Do normal check for overwrite or copy procedure
            bool goforimport = true;
            foreach (ProcedureInfo pi in MyDocVersion.Procedures)
            {
                // Both numbers are normalized so that escaped or literal special hyphen and
                // backslash characters compare as a plain "-" and "\"; a null number becomes "".
                string procedurenumber = pi.MyContent.Number == null ? "" : pi.MyContent.Number.Replace("\\u8209?", "-").Replace("‑", "-").Replace("\\u9586?", "\\").Replace("╲", "\\");
                // Read from the imported document's procedure/content/@number attribute; the
                // lookup is repeated for each existing procedure.
                string numbertobeimported = xd.SelectSingleNode("procedure/content/@number").InnerText;
                numbertobeimported = numbertobeimported == null ? "" : numbertobeimported.Replace("\\u8209?", "-").Replace("‑", "-").Replace("\\u9586?", "\\").Replace("╲", "\\");
                // Only the first existing procedure with a matching number is handled, because
                // every path through this block ends in a break.
                if (procedurenumber == numbertobeimported)
                {
                    string msgbox = string.Format("The procedure you are importing{0}already exists in this procedure set.\n\nDo you want to OVERWRITE the existing procedure?",
                        !numbertobeimported.Equals("") ? string.Format(" ({0}) ", numbertobeimported) : " ");
                    DialogResult choice = MessageBox.Show(this, msgbox, "Overwrite Existing Procedure", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand);
                    // Yes overwrites. No asks about a copy, where Yes makes the copy and either
                    // other answer imports nothing. Cancel in either box also sets
                    // canceledPressed, which closes the dialog later.
                    if (choice == DialogResult.Yes)
                    {
                        isImported = ImportProcedureOverwrite(xd, pi);
                        // When the delete is refused, isImported and goforimport are both false,
                        // so no new procedure is added below either.
                        goforimport = isImported; // a refused delete imports nothing, not a new procedure either
                        break;
                    }
                    else if (choice == DialogResult.No)
                    {
                        msgbox = string.Format("Do you want to import {0} as a COPY of the existing procedure?\n\nThis will prefix the procedure number with \"Copy of\"", 
                            (!numbertobeimported.Equals("")) ? string.Format("({0})", numbertobeimported) : "the procedure");
                        choice = MessageBox.Show(this, msgbox, "Create Copy Of Existing Procedure", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand);
                        if (choice == DialogResult.Yes) // create as copy
                        {
                            ImportProcedureCopy(xd);
                            isImported = true;
                            break;
                        }
                        else
                        {
                            goforimport = false; // do neither
                        }
                    }
                    if (choice == DialogResult.Cancel)
                    {
                        canceledPressed = true;
                        goforimport = false;
                    }
                    break; 
                }
            }
            // A new procedure is added only when no number matched, or a match fell through
            // without a refusal, copy or cancel.
            if (!(canceledPressed || isImported) && goforimport) // if user did not press No, Cancel, OR all then it will goahead and import
            {
                ImportProcedureNew(xd);
                isImported = true;
            }
            // True here means only "continue"; whether anything was added is reported through
            // isImported.
            return true; // import done though we may not know for sure
        }

        private bool TryToLoadImportDataDocument()
        {
            try
            {
                LoadImportDataDocument();
            }
            catch (Exception ex)
            {
                // Shows the failure and logs it. Returning false tells the caller not to report
                // the import finished; a folder already made stays, and the tree shows it.
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                _MyLog.Warn("Failure During Import", ex);
                return false;
            }
            return true;
        }

        private void ImportProcedureNew(XmlDocument xd)
        {
            // Sets up the per-import maps. Dictionary.Add throws if two local formats share a
            // name.
            floatFoldout = new Dictionary<int, int>();
            oldFormat = new Dictionary<int, string>();
            newFormat = new Dictionary<string, int>();
            FormatInfoList formats = FormatInfoList.Get();
            foreach (FormatInfo fmt in formats)
            {
                oldFormat.Add(fmt.FormatID, fmt.Name);
                newFormat.Add(fmt.Name, fmt.FormatID);
            }
            Old2NewItem = new Dictionary<int, int>();
            Old2NewContent = new Dictionary<int, int>();
            Old2NewLibDoc = new Dictionary<int, int>();
            PendingTransitions = new XmlDocument();
            XmlElement xeTransitions = PendingTransitions.CreateElement("transitions");
            PendingTransitions.AppendChild(xeTransitions);
            string transitionsFile = PEIPath + "\\transitions.xml";
            // Writes an empty transitions file before AddProcedure runs, and the file is saved
            // again after AddTransitions; this path leaves the file in place.
            PendingTransitions.Save(transitionsFile);
            ProcedureInfo lastProcedure = null;
            // The new procedure is placed after the last one in the set, or first when the set is
            // empty.
            foreach (ProcedureInfo pi in MyDocVersion.Procedures)
                lastProcedure = pi;
            _MyNewProcedure = AddProcedure(xd.DocumentElement, MyDocVersion, lastProcedure);
            AddTransitions(PendingTransitions);
            PendingTransitions.Save(transitionsFile);
            FixFloatingFoldouts();
        }

        private void ImportProcedureCopy(XmlDocument xd)
        {
            floatFoldout = new Dictionary<int, int>();
            oldFormat = new Dictionary<int, string>();
            newFormat = new Dictionary<string, int>();
            FormatInfoList formats = FormatInfoList.Get();
            foreach (FormatInfo fmt in formats)
            {
                oldFormat.Add(fmt.FormatID, fmt.Name);
                newFormat.Add(fmt.Name, fmt.FormatID);
            }
            Old2NewItem = new Dictionary<int, int>();
            Old2NewContent = new Dictionary<int, int>();
            Old2NewLibDoc = new Dictionary<int, int>();
            PendingTransitions = new XmlDocument();
            XmlElement xeTransitions = PendingTransitions.CreateElement("transitions");
            PendingTransitions.AppendChild(xeTransitions);
            string transitionsFile = PEIPath + "\\transitions.xml";
            PendingTransitions.Save(transitionsFile);
            ProcedureInfo lastProcedure = null;
            string procNumber = xd.SelectSingleNode("procedure/content/@number").InnerText;
            int copyCount = 0;
            foreach (ProcedureInfo pi in MyDocVersion.Procedures)
            {
                lastProcedure = pi;
                // Counts existing numbers that end with the imported number. With "EOP-1" and
                // "Copy(1) of EOP-1" present, copyCount is 2 and the new number is "Copy(2) of
                // EOP-1".
                if (pi.MyContent.Number != null && pi.MyContent.Number.EndsWith(procNumber)) copyCount++;
            }
            xd.SelectSingleNode("procedure/content/@number").InnerText = string.Format("Copy({0}) of {1}", copyCount.ToString(), procNumber);
            _MyNewProcedure = AddProcedure(xd.DocumentElement, MyDocVersion, lastProcedure);
            AddTransitions(PendingTransitions);
            FixFloatingFoldouts();
            // The copy path deletes the transitions file once AddTransitions has run.
            File.Delete(transitionsFile);
        }

        private bool ImportProcedureOverwrite(XmlDocument xd, ProcedureInfo pi)
        {
            floatFoldout = new Dictionary<int, int>();
            oldFormat = new Dictionary<int, string>();
            newFormat = new Dictionary<string, int>();
            FormatInfoList formats = FormatInfoList.Get();
            foreach (FormatInfo fmt in formats)
            {
                oldFormat.Add(fmt.FormatID, fmt.Name);
                newFormat.Add(fmt.Name, fmt.FormatID);
            }
            Old2NewItem = new Dictionary<int, int>();
            Old2NewContent = new Dictionary<int, int>();
            Old2NewLibDoc = new Dictionary<int, int>();
            PendingTransitions = new XmlDocument();
            XmlElement xeTransitions = PendingTransitions.CreateElement("transitions");
            PendingTransitions.AppendChild(xeTransitions);
            string transitionsFile = PEIPath + "\\transitions.xml";
            PendingTransitions.Save(transitionsFile);
            ProcedureInfo lastProcedure = null;
            // The insertion point is taken before the delete and skips the procedure being
            // overwritten.
            foreach (ProcedureInfo proc in MyDocVersion.Procedures)
                if (proc.ItemID != pi.ItemID) lastProcedure = proc;
            try
            {
                // The change manager is turned back on only for the delete, then off again for the
                // rest of the import, which matches the off state set by btnDoImport_Click.
                TurnChangeManagerOn.Execute();
                MyFrmWELDAZA.tv_DeleteItemInfo(this, new Jaldalin.Controls.Library.obvolorTreeItemInfoEventArgs(pi)); // as a tree delete: its open tab closes first
                TurnChangeManagerOff.Execute();
            }
            catch (Exception ex)
            {
                // A failed delete, for example one blocked by an external transition, records the
                // blocking item and returns false without adding anything. The caller can report
                // ExternalTransitionItem. The server's message is on the exception the delete wraps.
                ExternalTransitionItem = pi.HandleSqlExceptionOnDelete(ex.InnerException ?? ex);
                File.Delete(transitionsFile);
                // The exception may have skipped the call just after the delete, so the change
                // manager is turned off again here before returning.
                TurnChangeManagerOff.Execute();
                return false;
            }
            // The last procedure other than the overwritten one was taken before the delete, so the
            // import is placed after it (first when the set held only the overwritten one).
            _MyNewProcedure = AddProcedure(xd.DocumentElement, MyDocVersion, lastProcedure);
            AddTransitions(PendingTransitions);
            FixFloatingFoldouts();
            return true;
        }

		private void LoadImportDataDocument()
		{
			// Folder imports reuse this map, but the ID and format maps are not reset here.
			floatFoldout = new Dictionary<int, int>(); // dictionary which takes the itemid and the frame it floats to so we can update its floaing foldout id

				// Entry 0 of the archive holds the folder-level document: formats, folder,
				// annotation types and procedure set; every later entry is one procedure.
				ZipEntry z = MyExpxZipFile[0]; 
  				// The path is checked before extracting, so an entry that would land outside
  				// PEIPath throws before anything is written.
  				string file = GetExtractPath(z);
  				z.Extract(PEIPath,ExtractExistingFileAction.OverwriteSilently);
	
				XmlDocument xd = new XmlDocument();
				xd.XmlResolver = null;
				xd.Load(file);
				LoadFormats(xd);
				// A null result means the folder has already been imported; the user is told, and
				// _MyNewFolder stays null.
				Folder NewFolder = AddFolder(Folder.Get(MyFolder.FolderID), xd);
				if( NewFolder == null )
				{
					MessageBox.Show("You can not import the same procedure set more than once", "Duplicate Import Error");
				}
				else
				{
					_MyNewFolder = FolderInfo.Get(NewFolder.FolderID);
					AddAnnotationTypes(xd);
					DocVersionInfo MyNewDocVersion = AddDocVersion(NewFolder, xd);
					// The rest of the import, and btnDoImport_Click, see the new procedure set
					// through MyDocVersion.
					MyDocVersion = MyNewDocVersion;
					xd = null;

					lblImportStatus.Text = "Creating Procedures...";
					Application.DoEvents();
					ProcedureInfo NewProcedure = null;
					pbImportProcedure.Value = 0;
					// The progress maximum is the number of procedure entries: all entries except
					// the first.
					pbImportProcedure.Maximum = MyExpxZipFile.Entries.Count - 1;
					for(int i = 1; i < MyExpxZipFile.Entries.Count;i++)
					{
  					  z = MyExpxZipFile[i]; 
  					  file = GetExtractPath(z);
					  z.Extract(PEIPath,ExtractExistingFileAction.OverwriteSilently);

					  xd = new XmlDocument();
					  xd.XmlResolver = null;
					  xd.Load(file);
					  // Each procedure is added after the one made before it, so the procedures
					  // keep the order of the entries in the archive.
					  NewProcedure = AddProcedure(xd.DocumentElement, MyNewDocVersion, NewProcedure);
					  // Forces a collection after each procedure so that large loaded documents
					  // are released before the next one loads.
					  GC.Collect();
				    }

					DirectoryInfo di = new DirectoryInfo(PEIPath);
 					// Removes extracted subfolders under PEIPath; files extracted directly into
 					// PEIPath stay.
 					foreach (DirectoryInfo d in di.GetDirectories()) d.Delete(true);

					lblImportStatus.Text = "Updating Transitions";
					// Transitions are resolved only after every procedure exists, so a transition
					// that points forward to a later procedure can find its target.
					AddTransitions();
					FixFloatingFoldouts();

					SaveTransitionAndItemContentIDs();
				}
		}

		/// <summary>
		/// Resolves where a zip entry will land and refuses any entry whose full path does not sit
		/// under PEIPath. The trailing separator is appended before the prefix test so a sibling
		/// folder such as "PEI_X2" cannot pass as "PEI_X". The comparison ignores case because
		/// Windows paths do. The throw aborts the folder import, and TryToLoadImportDataDocument
		/// shows and logs it.
		/// </summary>
		private string GetExtractPath(ZipEntry z)
		{
			string basePath = Path.GetFullPath(PEIPath).TrimEnd('\\');
			// For example, with PEIPath C:\Docs\PEI_X, "a\b.xml" resolves to C:\Docs\PEI_X\a\b.xml
			// and passes, while "..\b.xml" resolves to C:\Docs\b.xml and throws.
			string fullPath = Path.GetFullPath(Path.Combine(basePath, z.FileName));
			if (!fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
				throw new InvalidDataException("Archive entry '" + z.FileName + "' is outside of the extraction folder.");
			return fullPath;
		}

		private void FixSectionStart(ProcedureInfo pi)
		{
			Content c = Content.Get(pi.MyContent.ContentID);
			XmlDocument xd = new XmlDocument();
            // An empty config is treated as a bare Config element, so LoadXml has a root to parse.
            if (c.Config == "") c.Config = "<Config/>";
			xd.LoadXml(c.Config);
			XmlNode sect = xd.SelectSingleNode("Config/Procedure/@SectionStart");
			if(sect != null)
			{
				int oldsect = Int32.Parse(sect.InnerText);
				// Maps the old section item ID to the new one, e.g. 120 becomes 5040. An ID that
				// was not imported is kept in ErrorSectionStart, and the start then points at the
				// procedure's own item.
				if (Old2NewItem.ContainsKey(oldsect)) oldsect = Old2NewItem[oldsect];
				else
				{
					int nonexistentitemid = oldsect;
					oldsect = pi.ItemID;
					XmlAttribute newid = xd.CreateAttribute("ErrorSectionStart");
					newid.InnerText = nonexistentitemid.ToString();
					XmlNode node = xd.SelectSingleNode("Config/Procedure");
					node.Attributes.SetNamedItem(newid);
				}
				sect.InnerText = oldsect.ToString();
				// The config is written back and saved only when a SectionStart attribute existed.
				c.Config = xd.OuterXml;
				c.Save();
			}
		}

		private void FixFloatingFoldouts()
		{
			foreach (int ffitemid in floatFoldout.Keys)
			{
				lblImportStatus.Text = "Updating Floating Foldouts";
				int oldff = floatFoldout[ffitemid];

				// Both lookups throw KeyNotFoundException if the foldout owner or its target was
				// not recorded during the import.
				int newcontentid = Old2NewContent[ffitemid];
				int newff = Old2NewItem[oldff];
				Content c = Content.Get(newcontentid);
				XmlDocument xd = new XmlDocument();
				xd.LoadXml(c.Config);
				// The attribute must already be present in the copied config; its old item ID is
				// replaced with the new one and the content is saved.
				XmlNode config = xd.SelectSingleNode("Config/Step/@FloatingFoldout");
				config.InnerText = newff.ToString();
				c.Config = xd.OuterXml;
				c.Save();
			}
		}
#endregion
    }
}
