/*
 * Collects the options for turning one procedure, or every procedure of a document version, into
 * PDFs, and hands each job to frmPDFStatusForm, which does the rendering. A constructor fixes the
 * mode, the config and the first procedure, then HandleDocVersionSettings loads the config into
 * the controls and PrepForAllOrOne shows or hides the single-procedure fields. On load,
 * SetupForProcedure works out the file name and revision values, and a one-shot timer can start
 * RunAutomatic. The create button leads to CreatePDFs or CreatePDF, which gather watermark, change
 * bar, folder and revision settings through DetermineChangeBarSettings, GetMultiunitPDFPath and
 * RevNumAndDate. Config saving is switched off while the dialog is open and back on in
 * DlgPrintProcedure_FormClosed, while the revision fields can write to the stored item as soon as
 * they are left.
 */
namespace WELDAZA
{
    using Csla;
    using DevComponents.Editors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Jaldalin.Base.Library;
    using Jaldalin.Print.Library;
    using WELDAZA.CSLA.Library;
    using Database = WELDAZA.CSLA.Library.Database;

    /// <summary>
    /// Dialog window for specifying generate pdf options.
    /// </summary>
    public class DlgPrintProcedure : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Session used for the checkout checks in CreatePDFs and CreatePDF. The constructors do
        /// not set it, so it is assigned through MySessionInfo.
        /// </summary>
        private SessionInfo _MySessionInfo;
        /// <summary>
        /// Passed unchanged to every frmPDFStatusForm. The file name prefix used by
        /// SetupForProcedure is a different value, read from the config.
        /// </summary>
        private string _Prefix = "";
        /// <summary>
        /// Read by HandleDocVersionSettings to skip the change bar question and by the timer tick
        /// to start RunAutomatic, so it has to be set before both of them run.
        /// </summary>
        private bool _Automatic;
        /// <summary>
        /// True for the document-version constructors and false for the procedure ones. It picks
        /// CreatePDFs over CreatePDF and keeps the date fields hidden.
        /// </summary>
        private bool _AllProcedures;
        /// <summary>
        /// The document version's config object. The dialog switches its saving off on open and on
        /// again when it closes.
        /// </summary>
        private DocVersionConfig _DocVersionConfig;
        /// <summary>
        /// Set only by the document-version constructors and null otherwise. SetupForProcedure uses
        /// the null case to title the window for one procedure, and CreatePDFs walks its procedure
        /// list.
        /// </summary>
        private DocVersionInfo _DocVersionInfo = null;
        /// <summary>
        /// Used by SetupForProcedure as the file name when the procedure has no display number, and
        /// in place of each '*' in a starred PDF number.
        /// </summary>
        private string _UnitNumber;
        private int _UnitIndex;
        /// <summary>
        /// One-shot timer created in DlgPrintProcedure_Load.
        /// </summary>
        private System.Windows.Forms.Timer _MyTimer;
        /// <summary>
        /// Backing field of MyProcedure. Writes go through the property so that its blank-page rule
        /// runs.
        /// </summary>
        private ProcedureInfo _MyProcedure;
        /// <summary>
        /// Unit choice for multi-unit documents. Starting at 0 means CreatePDFs makes one PDF per
        /// unit. Only a negative value takes the plain one-PDF-per-procedure path, and a positive
        /// value prints that unit alone.
        /// </summary>
        private int _SelectedSlave = 0;
        /// <summary>
        /// Display text of the chosen multi-unit location item. btnCreatePDF_Click copies it from
        /// the combo and GetMultiunitPDFPath compares it with the item names. It stays empty until
        /// the first copy.
        /// </summary>
        private string _MultiunitPdfLocation = string.Empty;
        /// <summary>
        /// When true, the leave handlers and the text type handler return at once without saving or
        /// changing anything.
        /// </summary>
        private bool _Initializing = false;
		/// <summary>
		/// The date box that the calendar writes into. The Enter handlers point it at their box and
		/// the Leave handlers set it back to null.
		/// </summary>
		System.Windows.Forms.TextBox txbDate = null;

        /// <summary>
        /// Constructor to call CreatePDF automatically.
        /// </summary>
        public DlgPrintProcedure(DocVersionInfo dvi, bool automatic)
        {
            // Automatic must be set before HandleDocVersionSettings, because it decides whether
            // the change bar question is shown.
            _Automatic= automatic;
            // InitializeComponent must come before every line that touches a control or the
            // binding source.
            InitializeComponent();

            // This mode makes btnCreatePDF_Click and RunAutomatic call CreatePDFs, and makes
            // SetupForProcedure keep the date fields hidden.
            _AllProcedures = true;
            _DocVersionConfig = dvi.DocVersionConfig;
            _DocVersionInfo = dvi;
            // The first procedure must be set before HandleDocVersionSettings, because
            // GetDocVersionSettings reads its parent's format. A document version with no
            // procedures fails at this index.
            MyProcedure = dvi.Procedures[0].MyProcedure;
            // Plural text, since one click makes a PDF for each procedure.
            btnCreatePDF.Text = "Create PDFs";
            HandleDocVersionSettings();
            // In the all-procedures mode the name and revision fields stay hidden, because
            // SetupForProcedure refills them for each procedure during the loop.
            PrepForAllOrOne(false);
            // Read after HandleDocVersionSettings, which sets cbxDebug from the debug mode.
            Rtf2iTextSharp.DoingComparison = cbxDebug.Checked;
        }

        /// <summary>
        /// Constructor for creating the PDFs of all procedures in a document version.
        /// </summary>
        public DlgPrintProcedure(DocVersionInfo dvi)
        {
            // With Automatic false the timer tick does not call RunAutomatic unless the Automatic
            // property is set to true before it fires, and a SelectBeforePrinting change bar
            // setting asks the user.
            _Automatic = false;
            InitializeComponent();

            _AllProcedures = true;
            _DocVersionConfig = dvi.DocVersionConfig;
			_DocVersionInfo = dvi;
			// Blank duplex pages start from the config value. The MyProcedure setter two lines
			// below can still switch them on.
			cbxBlankPgsForDuplex.Checked = dvi.DocVersionConfig.Print_AddBlankPagesWhenUsingDuplexFoldouts;

            // Needed before HandleDocVersionSettings, as in the automatic constructor.
            MyProcedure = dvi.Procedures[0].MyProcedure;
            btnCreatePDF.Text = "Create PDFs";
            HandleDocVersionSettings();
            PrepForAllOrOne(false);
        }
        
        /// <summary>
        /// Makes the specified controls visible or invisible based on `oneProcedure` parameter.
        /// </summary>
        /// <param name="oneProcedure">When true, specified controls are made visible</param>
        private void PrepForAllOrOne(bool oneProcedure)
        {
            // The file name and the revision fields belong to one procedure, so they are shown
            // only in the single-procedure mode.
            lblPDFFileName.Visible = txbPDFName.Visible = oneProcedure;
            lblRevNum.Visible = txbRevNum.Visible = oneProcedure;
            lblReviewDate.Visible = txbReviewDate.Visible = oneProcedure;
            lblRevDate.Visible = txbRevDate.Visible = oneProcedure;
            // Cleared here. The two single-procedure constructors put back the config value after
            // this call, while the all-procedures mode leaves it off.
            cbxOpenAfterCreate2.Visible = oneProcedure;
            cbxOpenAfterCreate2.Checked = false;
            cbxOverwritePDF2.Visible = oneProcedure;
            // Overwrite starts checked here. GetDocVersionSettings has already set it from the
            // config, and this line replaces that value.
            cbxOverwritePDF2.Checked = (true);
            // The debug panel holds the pagination and text debug options that CreateDebugFiles
            // reads.
            gpnlDebug.Visible = ObvolorSettings.DebugMode;
            // Both extra outputs start cleared on every call. CreatePDF hands their state to the
            // status form.
            cbxGeneratePlacekeeper.Checked = false;
            cbxGenerateConActSum.Checked = false;
            // The placekeeper option is offered only for a single procedure whose format includes
            // the CAS collection purchase option.
            cbxGeneratePlacekeeper.Visible = oneProcedure
                && ((MyProcedure.ActiveFormat.PlantFormat.FormatData.PurchaseOptions & E_PurchaseOptions.ProduceAsCASCollection)
                == E_PurchaseOptions.ProduceAsCASCollection);
        }

        /// <summary>
        /// Gets or Sets unit number.
        /// </summary>
        public string UnitNumber { get { return _UnitNumber; } set { _UnitNumber = value; } }
        /// <summary>
        /// Gets or Sets unit index
        /// </summary>
        public int UnitIndex { get { return _UnitIndex; } set { _UnitIndex = value; } }

        /// <summary>
        /// Constructor for creating the PDF of one procedure.
        /// </summary>
        public DlgPrintProcedure(ProcedureInfo pi)
        {
            // This constructor leaves Automatic false, so an Automatic change bar setting always
            // prompts the user.
            InitializeComponent();
            // Single-procedure mode, so CreatePDF is used and the name and revision fields are
            // shown.
            _AllProcedures = false;
            _DocVersionConfig = pi.MyDocVersion.DocVersionConfig;
            cbxBlankPgsForDuplex.Checked = pi.MyDocVersion.DocVersionConfig.Print_AddBlankPagesWhenUsingDuplexFoldouts;
            // Set after the blank-page checkbox, so the setter's rule for procedures with
            // supplementary information wins over the config.
            MyProcedure = pi;
            btnCreatePDF.Text = "Create PDF";
            HandleDocVersionSettings();
            PrepForAllOrOne(true);
            // Put back after PrepForAllOrOne, which cleared it.
            cbxOpenAfterCreate2.Checked = pi.MyDocVersion.DocVersionConfig.Print_AlwaysViewPDFAfterCreate;
        }

        /// <summary>
        /// Constructor for creating the PDF of one procedure, optionally run automatically.
        /// </summary>
        public DlgPrintProcedure(ProcedureInfo pi, bool automatic)
        {
            InitializeComponent();
            // Set before HandleDocVersionSettings for the same reason as in the other automatic
            // constructor.
            Automatic = automatic;
            // Read before HandleDocVersionSettings sets cbxDebug, so this takes the checkbox state
            // that InitializeComponent left. btnCreatePDF_Click reads it again on each click.
            Rtf2iTextSharp.DoingComparison = cbxDebug.Checked;
            _AllProcedures = false;
            _DocVersionConfig = pi.MyDocVersion.DocVersionConfig;
            cbxBlankPgsForDuplex.Checked = pi.MyDocVersion.DocVersionConfig.Print_AddBlankPagesWhenUsingDuplexFoldouts;
            MyProcedure = pi;
            btnCreatePDF.Text = "Create PDF";
            HandleDocVersionSettings();
            PrepForAllOrOne(true);
            cbxOpenAfterCreate2.Checked = pi.MyDocVersion.DocVersionConfig.Print_AlwaysViewPDFAfterCreate;
        }

        /// <summary>
        /// Centers the dialog over its owner.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Centre over the owner every time the form is activated. For example, an owner at
            // Left 100 with Width 800 and a dialog Width of 400 gives Left 100 + 400 − 200 = 300.
            if (Owner != null)
                Location = new Point(Owner.Left + Owner.Width / 2 - Width / 2, Owner.Top + Owner.Height / 2 - Height / 2);
        }

        /// <summary>
        /// Gets or Sets prefix used for PDF.
        /// </summary>
        public string Prefix { get { return _Prefix; } set { _Prefix = value; } }
        /// <summary>
        /// Gets or Sets whether PDF file is opened after creation.
        /// </summary>
        public bool OpenAfterCreate { get { return cbxOpenAfterCreate2.Checked; } set { cbxOpenAfterCreate2.Checked = value; } }

        /// <summary>
        /// Procedures with supplementary information always switch on blank pages for duplex,
        /// whatever the config says. This happens on every set, including each procedure in the
        /// print-all loop.
        /// </summary>
        public ProcedureInfo MyProcedure { get { return _MyProcedure; } set { _MyProcedure = value; 
        if(_MyProcedure.ProcHasSupInfoData)
  			 cbxBlankPgsForDuplex.Checked = true;
        }  }
        /// <summary>
        /// Gets whether to save links from revision to revision.
        /// </summary>
        public bool SaveLinks { get { return cbxPDFLinks.Checked; } }
        /// <summary>
        /// Gets or Sets the Selected Slave in Create Pdfs code
        /// </summary>
        public int SelectedSlave
        {
            get
            {
                return _SelectedSlave;
            }
            set
            {
                _SelectedSlave = value;
                // The multi-unit location controls appear for any value above -1. Setting this
                // property also resets the choice to index 1, "Unit Name".
                lblMultiunitPdfLocation.Visible = cbxMultiunitPdfLocation.Visible
                    = (value > -1);
                cbxMultiunitPdfLocation.SelectedIndex = 1;
            }
        }
        /// <summary>
        /// Gets or Sets the session info for known login session and has check out information.
        /// </summary>
        public SessionInfo MySessionInfo
        {
            get
            {
                return _MySessionInfo;
            }
            set
            {
                _MySessionInfo = value;
            }
        }
        /// <summary>
        /// Gets or Sets whether Dialog is invoked automatically by macro.
        /// </summary>
        public bool Automatic
        {
            get
            {
                return _Automatic;
            }
            // Changing this after construction still affects the timer tick, CreatePDFs and
            // CreatePDF, which read it when they run, but not the change bar question already
            // settled by the constructor.
            set
            {
                _Automatic = value;
            }
        }
        /// <summary>
        /// Gets whether to Remove Trailing hard returns and manual page breaks.
        /// </summary>
        public bool RemoveTrailingHardReturnsAndManualPageBreaks {get {return cbxRemoveManualPageBreaks.Checked;} }
        /// <summary>
        /// Gets or Sets whether to generate the Continuous Action Summary.
        /// </summary>
        public bool CreateContinuousActionSummary { get { return cbxGenerateConActSum.Checked; } set { cbxGenerateConActSum.Checked = value; } }
        /// <summary>
        /// Gets the procedure number.
        /// </summary>
        public string ProcNum { get { return MyProcedure.DisplayNumber; } }
        /// <summary>
        /// Gets or Sets the folder where the PDFs are created.
        /// </summary>
        public string PDFPath { get { return txbPDFLocation.Text; } set { txbPDFLocation.Text = value; } }
        /// <summary>
        /// If this is running from a button or menu item without arguments, just run it.
        /// </summary>
        private void RunAutomatic()
        {
            // Both debug outputs are switched on for an automatic run unless the command line
            // turns them off below.
            cbxDebugPagination.Checked = true;
            cbxDebugText.Checked = true;
            // Let the checkbox changes repaint before the long PDF run blocks the UI thread.
            Application.DoEvents();
            // The arguments are split on single spaces and matched case-insensitively. /NT turns
            // off debug text, /NP turns off debug pagination, and /NC turns off the compare PDF.
            string[] cargs = System.Environment.CommandLine.Split(" ".ToCharArray());
            // Tokens that match none of the three switches, including the program path, are
            // ignored.
            foreach (string str in cargs)
            {
                if (str.ToUpper() == "/NT")
                    cbxDebugText.Checked = false;
                else if (str.ToUpper() == "/NP")
                    cbxDebugPagination.Checked = false;
                else if (str.ToUpper() == "/NC")
                    cbxDebug.Checked = false;
            }
            // The mode set by the constructor decides between the loop over all procedures and the
            // single procedure.
            if (_AllProcedures)
                CreatePDFs();
            else
                CreatePDF();
            // The automatic run closes the dialog when it finishes, with no user step in between.
            Close();
        }


        /// <summary>
        /// Loads the config into the controls, replaces a missing PDF folder, refreshes the compare
        /// option and, for SelectBeforePrinting, settles whether change bars are on. Each
        /// constructor calls it after MyProcedure is set and before PrepForAllOrOne.
        /// </summary>
        private void HandleDocVersionSettings()
        {
            // Filled first, so the folder check below tests the configured location.
            GetDocVersionSettings();
            // Fall back to the temporary folder when the saved location is blank or missing, so
            // the paths below never start from a folder that does not exist.
            if (txbPDFLocation.Text == null || txbPDFLocation.Text.Length == 0 || !Directory.Exists(txbPDFLocation.Text))
                txbPDFLocation.Text = ObvolorSettings.TemporaryFolder;
            // Checks the PDF location for a Compare folder. If it exists, displays checkbox option to generate the debug PDF.
            SetCompareVisibility();
            // An Automatic change bar setting asks the user. Automatic runs never prompt and take
            // Yes.
            if (_DocVersionConfig.Print_ChangeBar == PrintChangeBar.SelectBeforePrinting)
            {
                DialogResult dr = DialogResult.Yes;
                if (!Automatic)
                    dr = MessageBox.Show("Do you want change bars?", "Change Bars", MessageBoxButtons.YesNo);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    // PerformClick runs the toggle handler. The handler does nothing when the
                    // button is already checked, so repeated calls are harmless.
                    btnChgBarOn.PerformClick();
                    if (!Automatic)
                        tabControl1.SelectedTab = tbChangeBars;
                    // The click clears the custom controls. Checked is then set so the radio shows
                    // as selected even if the click did not change it.
                    rbFormatDefault.PerformClick();
                    rbFormatDefault.Checked = true;
                }
                else
                {
                    btnChgBarOff.PerformClick();
                }
            }
        }

        /// <summary>
        /// Copies the document version's print settings into the controls. The ON and OFF pairs are
        /// set through PerformClick, so their click handlers also show or hide the Change Bars tab
        /// and the watermark combo.
        /// </summary>
        private void GetDocVersionSettings()
        {
            // Keep the dialog's edits to the shared config from being saved while it is open.
            // DlgPrintProcedure_FormClosed turns saving back on.
            _DocVersionConfig.SaveChangesToDocVersionConfig = false;
            // With ParentLookup off, the values read below come from this document version's own
            // settings.
            _DocVersionConfig.ParentLookup = false;
            // The path may be blank or missing here. HandleDocVersionSettings replaces it
            // afterwards.
            PDFPath = _DocVersionConfig.Print_PDFLocation;
            cbxOverwritePDF2.Checked = _DocVersionConfig.Print_AlwaysOverwritePDF;
            cbxOpenAfterCreate2.Checked = _DocVersionConfig.Print_AlwaysViewPDFAfterCreate;

            // Every value other than Without turns change bars on, SelectBeforePrinting included,
            // and HandleDocVersionSettings may then turn them off again.
            if (_DocVersionConfig.Print_ChangeBar == PrintChangeBar.Without)
                btnChgBarOff.PerformClick();
            else
                btnChgBarOn.PerformClick();

            if (_DocVersionConfig.Print_Watermark == PrintWatermark.None)
                btnWaterMarkOff.PerformClick();
            else
                btnWaterMarkOn.PerformClick();

            // The duplex buttons only appear when the format allows duplex. Otherwise they stay
            // hidden and their checked state is left untouched.
            if (((_MyProcedure.ActiveParent as DocVersionInfo).ActiveFormat.PlantFormat.FormatData.PrintData.AllowDuplex))
            {
                lblAutoDuplexing.Visible = true;
                btnDuplxOff.Visible = true;
                btnDuplxOn.Visible = true;
                if (_DocVersionConfig.Print_DisableDuplex)
                    btnDuplxOff.PerformClick();
                else
                    btnDuplxOn.PerformClick();
            }
            else
            {
                lblAutoDuplexing.Visible = false;
                btnDuplxOff.Visible = false;
                btnDuplxOn.Visible = false;
            }

            // This runs on the configured path. HandleDocVersionSettings repeats it after any
            // fallback to the temporary folder.
            SetCompareVisibility();
            // The original page break option is hidden and cleared here, so the value later passed
            // to frmPDFStatusForm starts as false.
            cbxOrPgBrk.Visible = false;
            cbxOrPgBrk.Checked = false;
        }

        private void SetCompareVisibility()
        {
            // Read from the box, so the fallback folder set by HandleDocVersionSettings is the one
            // checked.
            string tmp = txbPDFLocation.Text;
            // Add Text Backslash If specified folder doesn't end with it.
            if (!tmp.EndsWith("\\"))
                tmp += @"\";
            tmp += "Compare";
            // The compare option is offered only when a "Compare" subfolder exists in the PDF
            // location, or in debug mode. For example, "C:\Pdf" is checked as "C:\Pdf\Compare".
            cbxDebug.Visible = Directory.Exists(tmp) || ObvolorSettings.DebugMode;
            // The checked state follows the debug mode alone, whether or not the folder exists.
            cbxDebug.Checked = ObvolorSettings.DebugMode;
        }

        /// <summary>
        /// Populate the controls on the form.
        /// </summary>
        private void DlgPrintProcedure_Load(object sender, EventArgs e)
        {
            // Runs once on load, using whatever UnitNumber, SelectedSlave and MySessionInfo the
            // caller set after construction.
            SetupForProcedure();
            _MyTimer = new System.Windows.Forms.Timer();
            _MyTimer.Tick += new EventHandler(_MyTimer_Tick);
            // A one-shot 100 ms timer lets the form finish loading and painting before it is
            // brought to the front and any automatic run starts.
            _MyTimer.Interval = 100;
            _MyTimer.Enabled = true;
            // Gives the create button the focus when the dialog opens.
            btnCreatePDF.Select();
        }

        private void _MyTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the tick runs only once.
            _MyTimer.Enabled = false;
            // Brings the dialog to the front before any long automatic run starts.
            BringToFront();
            if (Automatic)
                RunAutomatic();
        }
        /// <summary>
        /// Populates the controls on the form from the ProcedureInfo object
        /// </summary>
        public void SetupForProcedure()
        {
            // The prefix and suffix come from the document version, so every procedure in a
            // print-all run shares them.
            string prefix = _DocVersionConfig.Print_PDFFilePrefix;
            string suffix = _DocVersionConfig.Print_PDFFileSuffix;
            // In the all-procedures mode the title is set by CreatePDFs instead.
            if (_DocVersionInfo == null)
                this.Text = "Create PDF for " + this.ProcNum;
            string procNum = "";
            // A procedure with no display number is named after the unit number. If that is also
            // empty, the name becomes "NoProcNumber".
            if (ProcNum == string.Empty)
                procNum = UnitNumber;
            else
                procNum = string.Format("{0}",_MyProcedure.PDFNumber);
            if (procNum == null || procNum == "") procNum = "NoProcNumber";
            // A leading "*" in the PDF number is a placeholder that gets replaced by the unit
            // number. Every "*" in the string is replaced, not just the first.
            if (procNum.StartsWith("*"))
                procNum = procNum.Replace("*", UnitNumber);
            // '?' cannot appear in a Windows file name, so each one is turned into '_'.
            if (procNum.Contains("?")) procNum = procNum.Replace("?", "_");
            // For example, prefix "A-", PDF number "101" and suffix "_r" give "A-101_r.pdf".
            txbPDFName.Text = prefix + procNum + suffix + ".pdf";
            // The procedure's config may not be a ProcedureConfig, which gives null here.
            ProcedureConfig pConfig = _MyProcedure.MyConfig as ProcedureConfig;
            // Give the procedure config the current unit before it is read. The setting is cleared
            // again when the form closes.
            if (SelectedSlave > 0)
                pConfig.SelectedSlave = SelectedSlave;
            // When there is no procedure config, the defaults are revision "0", today's date, and
            // no review date.
            if (pConfig != null)
            {
                // These three fields are the ones that RevNumAndDate and the leave handlers later
                // read and write.
                this.RevNum = pConfig.Print_Rev;
                this.RevDate = pConfig.Print_RevDate;
                this.ReviewDate = pConfig.Print_ReviewDate;
                // Since && binds tighter than ||, each flag is paired with its own separator:
                // DoRevDate with '/', and RevDateWithForwardSlash with '\'.
                if (_MyProcedure.ActiveFormat.PlantFormat.FormatData.PrintData.DoRevDate && RevNum.Contains("/")
                    || _MyProcedure.ActiveFormat.PlantFormat.FormatData.PrintData.RevDateWithForwardSlash && RevNum.Contains("\\"))
                {
                    // Split a combined revision entry into its number and date. IndexOf finds the
                    // first separator, so any slashes inside the date stay with the date. For
                    // example, with DoRevDate set, "5/03/14/2021" becomes RevNum "5" and RevDate
                    // "03/14/2021". With RevDateWithForwardSlash set, the separator looked for is
                    // a backslash instead.
                    int pos = this.RevNum.IndexOf(_MyProcedure.ActiveFormat.PlantFormat.FormatData.PrintData.RevDateWithForwardSlash ? '\\' : '/');
                    // The date is cut first, because the next line shortens RevNum and the date
                    // would then be lost.
                    pConfig.Print_RevDate = this.RevDate = this.RevNum.Substring(pos + 1);
                    pConfig.Print_Rev = this.RevNum = this.RevNum.Substring(0, pos);
                    // The split values are written back to the stored item config right away, so
                    // the next time the dialog opens it reads the number and date already
                    // separated.
                    using (Item anItem = Item.Get(this._MyProcedure.ItemID))
                    {
                        anItem.MyContent.Config = _MyProcedure.MyConfig.ToString();
                        anItem.Save();
                    }
                }
            }
            else
            {
                // Defaults used when there is no ProcedureConfig. Nothing is written back in this
                // case.
                this.RevNum = "0";
                this.RevDate = System.DateTime.Today.ToShortDateString();
                this.ReviewDate = null;
            }

            // The watermark list comes from the enum's details. Each entry shows its Description
            // and returns EValue as SelectedValue, which CreatePDFs and CreatePDF cast to
            // PrintWatermark.
            cbxWaterMark.DataSource = EnumDetail<PrintWatermark>.Details();
            cbxWaterMark.DisplayMember = "Description";
            cbxWaterMark.ValueMember = "EValue";
            PrintWatermark tmpWaterMark = _DocVersionConfig.Print_Watermark;
            // The stored watermark is selected by setting the combo text to the enum name.
            cbxWaterMark.Text = tmpWaterMark.ToString();
            // Same list setup for the change bar text type, whose index DetermineChangeBarSettings
            // casts back to the enum.
            ppCmbxChgBarTxtType.DataSource = EnumDetail<PrintChangeBarText>.Details();
            ppCmbxChgBarTxtType.DisplayMember = "Description";
            ppCmbxChgBarTxtType.ValueMember = "EValue";
            // The stored text type is used as a list index. This relies on EnumDetail listing the
            // values in enum order.
            ppCmbxChgBarTxtType.SelectedIndex = (int)_DocVersionConfig.Print_ChangeBarText;
            // The two custom lines are shown from the config. DetermineChangeBarSettings reads the
            // config values, not these boxes, when it builds a user-defined message.
            ppTxbxChangeBarUserMsgOne.Text = _DocVersionConfig.Print_UserCBMess1;
            ppTxbxChangeBarUserMsgTwo.Text = _DocVersionConfig.Print_UserCBMess2;
            // Index 4 is the entry that enables the custom text lines, matching the check in
            // ppCmbxChgBarTxtType_SelectedIndexChanged.
            ppGpbxUserSpecTxt.Enabled = (ppCmbxChgBarTxtType.SelectedIndex == 4);

            // True when the procedure's format lists a {REVIEWDATE} token.
            bool reviewDateToken = _MyProcedure.ActiveFormat.PlantFormat.HasPageListToken("{REVIEWDATE}");
            // The revision date field is needed whenever the format uses either style of combined
            // revision number and date.
            bool revDateToken = _MyProcedure.ActiveFormat.PlantFormat.FormatData.PrintData.DoRevDate || _MyProcedure.ActiveFormat.PlantFormat.FormatData.PrintData.RevDateWithForwardSlash;
            // Any section's format can also ask for a review date, so each section is checked as
            // well as the procedure.
            if (_MyProcedure.Sections != null)
                foreach (SectionInfo si in _MyProcedure.Sections)
                    reviewDateToken |= si.ActiveFormat.PlantFormat.HasPageListToken("{REVIEWDATE}");
			reviewDateToken = false;
            // In the all-procedures mode the date fields stay hidden, because each procedure
            // supplies its own values.
            lblReviewDate.Visible = txbReviewDate.Visible = _AllProcedures ? false : reviewDateToken;
            // In the single-procedure mode the revision date box is shown only for formats that
            // use a revision date.
            lblRevDate.Visible = txbRevDate.Visible = _AllProcedures ? false : revDateToken;
        }

        /// <summary>
        /// Handles Cancelling Print. (Exits Screen)
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing raises DlgPrintProcedure_FormClosed, which turns config saving back on and
            // clears the unit choice.
            this.Close();
        }

        /// <summary>
        /// Makes ON the checked button of the pair and shows the Change Bars tab. The guard makes a
        /// repeated click, or a PerformClick while already on, do nothing, so the radio choice is
        /// reset only on a real change.
        /// </summary>
        private void btnAvChgBarOn_Click(object sender, EventArgs e)
        {
            if (!btnChgBarOn.Checked)
            {
                btnChgBarOn.Checked = true;
                btnChgBarOff.Checked = false;
                tbChangeBars.Visible = true;
                // Turning change bars on picks the radio that matches the stored setting. Unknown
                // values are treated as the format default.
                switch (_DocVersionConfig.Print_ChangeBar)
                {
                    // Stacked with WithDefault, so any value not listed selects the format
                    // default.
                    default:
                    case PrintChangeBar.WithDefault:
                    case PrintChangeBar.SelectBeforePrinting:
                        rbFormatDefault.Checked = true;
                        break;
                    case PrintChangeBar.WithUserSpecified:
                        rbCustom.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Makes OFF the checked button and hides the Change Bars tab. DetermineChangeBarSettings
        /// treats a checked OFF as no change bars.
        /// </summary>
        private void btnAvChgBarOff_Click(object sender, EventArgs e)
        {
            if (!btnChgBarOff.Checked)
            {
                btnChgBarOff.Checked = true;
                btnChgBarOn.Checked = false;
                tbChangeBars.Visible = false;
            }
        }

        /// <summary>
        /// The two duplex buttons work as a switch, and each handler leaves one checked and the
        /// other clear.
        /// </summary>
        private void btnAdvDuplxOn_Click(object sender, EventArgs e)
        {
            if (!btnDuplxOn.Checked)
            {
                btnDuplxOn.Checked = true;
                btnDuplxOff.Checked = false;
            }
        }

        private void btnAdvDuplxOff_Click(object sender, EventArgs e)
        {
            if (!btnDuplxOff.Checked)
            {
                btnDuplxOff.Checked = true;
                btnDuplxOn.Checked = false;
            }
        }

        /// <summary>
        /// Turning the watermark on shows the combo. CreatePDFs and CreatePDF take its value only
        /// while this button is checked.
        /// </summary>
        private void btnAdvWaterMarkOn_Click(object sender, EventArgs e)
        {
            if (!btnWaterMarkOn.Checked)
            {
                btnWaterMarkOn.Checked = true;
                btnWaterMarkOff.Checked = false;
                cbxWaterMark.Visible = true;
            }
        }

        /// <summary>
        /// Hiding the combo leaves its selection in place, but the watermark passed on becomes
        /// None.
        /// </summary>
        private void btnAdvWaterMarkOff_Click(object sender, EventArgs e)
        {
            if (!btnWaterMarkOff.Checked)
            {
                btnWaterMarkOff.Checked = true;
                btnWaterMarkOn.Checked = false;
                cbxWaterMark.Visible = false;
            }
        }

        /// <summary>
        /// Runs when focus leaves the location box, whether the text was typed or pasted.
        /// </summary>
        private void txbPDFLocation_Leave(object sender, EventArgs e)
        {
            // Checked when the field loses focus. Declining, or failing to create the folder, puts
            // back the configured location.
            if (!Directory.Exists(PDFPath))
            {
                string message = string.Format("'{0}' does not exist. \n\nCreate it?", 
                    PDFPath);
                DialogResult result = MessageBox.Show(message, 
                    "Folder Not Found", 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        // CreateDirectory also creates any missing parent folders in the path.
                        Directory.CreateDirectory(PDFPath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error trying to create folder", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                        // Reached when CreateDirectory throws, for example for an invalid path or
                        // missing rights. The error message is shown first.
                        PDFPath = _DocVersionConfig.Print_PDFLocation;
                    }
                }
                else
                {
                    // Declining restores the configured location, which may itself be a folder
                    // that does not exist.
                    PDFPath = _DocVersionConfig.Print_PDFLocation;
                }
            }
        }

        /// <summary>
        /// Undoes the changes the dialog made to shared objects while it was open.
        /// </summary>
        private void DlgPrintProcedure_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Turn config saving back on. GetDocVersionSettings turned it off when the dialog
            // opened.
            _DocVersionConfig.SaveChangesToDocVersionConfig = true;
            // Same cast as in SetupForProcedure.
            ProcedureConfig pConfig = _MyProcedure.MyConfig as ProcedureConfig;
            // Undo the slave set on the procedure config in SetupForProcedure.
            if (SelectedSlave > 0)
                pConfig.SelectedSlave = 0;
        }


        /// <summary>
        /// Prints every procedure of the document version. After one checkout prompt it fixes the
        /// watermark and change bar settings, then, for each procedure with sections, refreshes the
        /// fields with SetupForProcedure, reloads the procedure with its children and runs a modal
        /// frmPDFStatusForm. A cancel in the status form ends the run early as described below.
        /// </summary>
        private void CreatePDFs()
        {
            // Start timer logging
            if (ObvolorSettings.GetCommandFlag("PROFILE")) ProfileTimer.TurnOnTracking("Profile.txt");
            // Database usage tracking follows the DBTrack flag and is written to DBTracking.txt at
            // the end.
            WELDAZA.CSLA.Library.Database.TrackDBUsage = ObvolorSettings.GetCommandFlag("DBTrack");
            // Reset clears earlier timings, so the table shown at the end covers this run.
            ProfileTimer.Reset();
            int tknone = ProfileTimer.Push(">>>> CreatePdf");
            // Do checkout check
            StringBuilder bldr = new StringBuilder();
            // Without session info the checkout check is skipped entirely.
            if (MySessionInfo != null)
            {
                // Every procedure is checked before anything is printed.
                foreach (ItemInfo inf in _DocVersionInfo.Procedures)
                {
                    ProcedureInfo pi = (ProcedureInfo)inf;
                    string errmess = string.Empty;
                    // Collect one message per procedure that cannot be checked out for viewing, so
                    // the user is asked only once for the whole set.
                    if (false == MySessionInfo.CanCheckOutItem(pi.ItemID, CheckOutType.View, ref errmess))
                    {
                        bldr.AppendLine(errmess);
                    }
                }
                if (bldr.Length > 0)
                {
                    if (MessageBox.Show(bldr.ToString() + Environment.NewLine + Environment.NewLine + 
                        "Do you want to continue to print all procedures?", 
                        "Procedures Already Checked Out", MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question) == DialogResult.No) return;
                }
            }
            // Determine CreatePdf options
            CreateDebugFiles();
            // Set once for the whole run.
            Rtf2Pdf.PdfDebug = cbxDebug.Checked;
            // The watermark is taken from the combo only when watermark is switched on. Otherwise
            // it is None.
            PrintWatermark tmpWM = (btnWaterMarkOn.Checked)
                ? (PrintWatermark)cbxWaterMark.SelectedValue : PrintWatermark.None;
            // Worked out once from the format of the procedure that is current at this moment, and
            // reused for every procedure in the loop.
            ChangeBarDefinition tmpCB = DetermineChangeBarSettings();
            // The progress bar counts procedures, and each step sets its value to the running
            // count.
            int pdfCount = _DocVersionInfo.Procedures.Count;
            int procedureCount = 0;
            pbPDFsStatus.Maximum = pdfCount;
            pbPDFsStatus.Visible = true;
            // The title shows the folder being processed for the whole run.
            this.Text = string.Format("Processing {0}", _DocVersionInfo.MyFolder.Name);
            foreach (ItemInfo inf in _DocVersionInfo.Procedures)
            {
                // Each item of the procedure list is cast to ProcedureInfo.
                ProcedureInfo tmp = (ProcedureInfo)inf;
                // Assigning through the property applies the supplementary information rule to the
                // blank-page checkbox for each procedure.
                MyProcedure = tmp;
                // Procedures whose Sections is null are skipped with no PDF and no progress step.
                if (MyProcedure.Sections != null)
                {
                    // A positive slave builds one PDF for that unit only. Zero loops over units 1
                    // to MultiUnitCount. A negative value, where the multi-unit controls are
                    // hidden, builds one ordinary PDF per procedure.
                    if (SelectedSlave > 0)
                    {
                        // The unit is stored on the config before SetupForProcedure, so the file
                        // name and revision values are worked out for that unit.
                        MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave = SelectedSlave;
                        SetupForProcedure();
                        pbPDFsStatus.TextVisible = true;
                        pbPDFsStatus.Text = string.Format("Creating PDF for {0} ({1} of {2})", 
                            tmp.DisplayNumber, ++procedureCount, pdfCount);
                        pbPDFsStatus.Value = procedureCount;
                        // Reload the procedure with its children resolved for the selected unit.
                        MyProcedure = ProcedureInfo.GetItemAndChildrenByUnit(MyProcedure.ItemID, 0, 
                            MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave);
                        // Worked out after the reload, so the unit fields come from the reloaded
                        // procedure's document version.
                        string multiUnitPDFPath = GetMultiunitPDFPath();
                        // Every option is read from the controls at this point, and the status
                        // form is given the point at the dialog's left edge, 50 pixels above its
                        // bottom edge.
                        frmPDFStatusForm pForm = new frmPDFStatusForm(MyProcedure, 
                            RevNumAndDate, tmpWM.ToString(), cbxDebug.Checked,
                            cbxOrPgBrk.Checked, cbxOpenAfterCreate2.Checked,
                            cbxOverwritePDF2.Checked, multiUnitPDFPath, tmpCB,
                            txbPDFName.Text,
                            new System.Drawing.Point(Left, Bottom - 50),
                            cbxBlankPgsForDuplex.Checked, _AllProcedures || Automatic, Prefix,SaveLinks,
                            RemoveTrailingHardReturnsAndManualPageBreaks);
                        // CloseWhenDone and CancelStop are set before ShowDialog, which blocks
                        // until this procedure's PDF is finished.
                        pForm.CloseWhenDone = true;
                        // Lets the progress text repaint before the modal status form takes over.
                        Application.DoEvents();
                        pForm.CancelStop = true;
                        pForm.ShowDialog();
						// A cancel stops the remaining procedures.
						if (pForm.CancelPrinting) 
						{
							break;
						}

                    }
                    else if (SelectedSlave == 0)
                    {
                        // procedureCount goes up once per unit, while the bar's maximum counts
                        // procedures.
                        for (int unit = 1; unit <= MyProcedure.MyDocVersion.MultiUnitCount; unit++)
                        {
                            // The unit goes on the document version config, and the unit-specific
                            // reload below reads it back from there.
                            MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave = unit;
                            SetupForProcedure();
                            pbPDFsStatus.TextVisible = true;
                            pbPDFsStatus.Text = string.Format("Creating PDF for {0} ({1} of {2})", 
                                tmp.DisplayNumber, ++procedureCount, pdfCount);
                            pbPDFsStatus.Value = procedureCount;
                            // Reloaded for each unit, so each PDF is built from the children of
                            // that unit.
                            MyProcedure = ProcedureInfo.GetItemAndChildrenByUnit(MyProcedure.ItemID, 0, 
                                MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave);
                            frmPDFStatusForm pForm = new frmPDFStatusForm(MyProcedure, 
                                RevNumAndDate, tmpWM.ToString(), 
                                cbxDebug.Checked, cbxOrPgBrk.Checked, 
                                cbxOpenAfterCreate2.Checked, 
                                cbxOverwritePDF2.Checked, GetMultiunitPDFPath(), tmpCB, 
                                txbPDFName.Text, new System.Drawing.Point(Left, Bottom - 50), 
                                cbxBlankPgsForDuplex.Checked, _AllProcedures || Automatic, Prefix,SaveLinks,
                                RemoveTrailingHardReturnsAndManualPageBreaks);
                            pForm.CloseWhenDone = true;
                            Application.DoEvents();
                            pForm.CancelStop = true;
                            pForm.ShowDialog();
                            // This break leaves only the unit loop. The outer loop then moves on
                            // to the next procedure.
                            if (pForm.CancelPrinting)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The plain path for documents that are not split by unit.
                        SetupForProcedure();
                        pbPDFsStatus.TextVisible = true;
                        pbPDFsStatus.Text = String.Format("Creating PDF for {0} ({1} of {2})", tmp.DisplayNumber, ++procedureCount, pdfCount);
                        pbPDFsStatus.Value = procedureCount;
                        int tokid = ProfileTimer.Push(">>>> GetItemAndChildren");
                        // Formats that use transition modifiers need the unit-specific load, so
                        // that transition text resolves for the selected unit.
                        if (MyProcedure.ActiveFormat.PlantFormat.FormatData.TransData.UseTransitionModifier
                         || MyProcedure.ActiveFormat.PlantFormat.FormatData.TransData.UseSpecificTransitionModifier)
                            MyProcedure = ProcedureInfo.GetItemAndChildrenByUnit(MyProcedure.ItemID, 0, MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave);
                        else
                            MyProcedure = ProcedureInfo.GetItemAndChildren(MyProcedure.ItemID);
                        ProfileTimer.Pop(tokid);
                        frmPDFStatusForm pForm = new frmPDFStatusForm(MyProcedure, RevNumAndDate, tmpWM.ToString(), cbxDebug.Checked,
                            cbxOrPgBrk.Checked, cbxOpenAfterCreate2.Checked, cbxOverwritePDF2.Checked, GetMultiunitPDFPath(), tmpCB, txbPDFName.Text,
                            new System.Drawing.Point(Left, Bottom - 50), cbxBlankPgsForDuplex.Checked, _AllProcedures || Automatic, Prefix,SaveLinks,
                            RemoveTrailingHardReturnsAndManualPageBreaks);
                        pForm.CloseWhenDone = true;
                        Application.DoEvents();
                        pForm.CancelStop = true;
                        pForm.ShowDialog();
                        if (pForm.CancelPrinting)
                        {
                            break;
                        }
                    }
                }
            }
            // Hidden once the loop ends or a cancel breaks out of it.
            pbPDFsStatus.Visible = false;
            // Automatic runs do not open the debug files at the end.
            if (!Automatic) ShowDebugFiles();
            ProfileTimer.Pop(tknone);
            // Shows the profiling times gathered since Reset.
            ProfileTimer.ShowTimerTable();
            if (ObvolorSettings.GetCommandFlag("DBTrack"))
            {
                Database.TrackDBUsage = false;
                Database.ShowDBTracking("DBTracking.txt");
            }
        }

        /// <summary>
        /// Returns the folder for the current PDF: the PDF location alone, or that location plus a
        /// unit subfolder chosen by _MultiunitPdfLocation. For example, PDF location "C:\Pdf" with
        /// "Unit Number" and unit number "2" gives "C:\Pdf\2".
        /// </summary>
        private string GetMultiunitPDFPath()
        {
            string multiunitPDFPath = string.Empty;
            // These comparisons use the display text of the combo items built in
            // InitializeComponent. Renaming an item there stops its folder choice from matching
            // here.
            if (_MultiunitPdfLocation == "None") multiunitPDFPath = PDFPath;
            if (_MultiunitPdfLocation == "Unit Name") multiunitPDFPath = PDFPath + "\\" +
                MyProcedure.MyDocVersion.DocVersionConfig.Unit_Name;
            if (_MultiunitPdfLocation == "Unit Number") multiunitPDFPath = PDFPath + "\\" +
                MyProcedure.MyDocVersion.DocVersionConfig.Unit_Number;
            if (_MultiunitPdfLocation == "Unit Text") multiunitPDFPath = PDFPath + "\\" +
                MyProcedure.MyDocVersion.DocVersionConfig.Unit_Text;
            if (_MultiunitPdfLocation == "Unit ID") multiunitPDFPath = PDFPath + "\\" +
                MyProcedure.MyDocVersion.DocVersionConfig.Unit_ID;
            // The path stays empty when the chosen option matches none of the five names, or when
            // _MultiunitPdfLocation was never set. In that case the PDF goes to the temporary
            // folder.
            if (multiunitPDFPath == "") multiunitPDFPath = Jaldalin.Base.Library.ObvolorSettings.TemporaryFolder;
            // Drop a trailing "\0". This happens when the chosen unit field is "0", and it keeps
            // the PDF in the parent folder. For example, "C:\Pdf\0" becomes "C:\Pdf".
            if (multiunitPDFPath.EndsWith("\\0")) multiunitPDFPath = multiunitPDFPath.Substring(0, multiunitPDFPath.Length - 2);
            // The folder is created if needed, so every unit subfolder exists before the status
            // form writes to it.
            if (!Directory.Exists(multiunitPDFPath)) Directory.CreateDirectory(multiunitPDFPath);
            // The returned folder exists at this point.
            return multiunitPDFPath;
        }

        /// <summary>
        /// Opens the pagination and text debug files in the PDF location before any PDF is made.
        /// ShowDebugFiles shows them afterwards.
        /// </summary>
        private void CreateDebugFiles()
        {
            if (cbxDebugPagination.Checked)
                DebugPagination.Open(PDFPath + @"\" + "DebugPagination.txt");
            if (cbxDebugText.Checked)
                DebugText.Open(PDFPath + @"\" + "DebugText.txt");
        }

        /// <summary>
        /// Shows only the debug files that were asked for, matching CreateDebugFiles.
        /// </summary>
        private void ShowDebugFiles()
        {
            if (cbxDebugPagination.Checked)
                DebugPagination.Show();
            if (cbxDebugText.Checked)
                DebugText.Show();
        }
        /// <summary>
        /// Calls <see cref="frmPDFStatusForm"/> to generate the PDF of the selected procedure, refreshed
        /// with all of its children, and display any error/warning messages.
        /// </summary>
        public void CreatePDF()
        {
            // Start timer logging
            if (ObvolorSettings.GetCommandFlag("PROFILE")) ProfileTimer.TurnOnTracking("Profile.txt");
            // As in CreatePDFs, tracking follows the DBTrack flag and is written out at the end.
            WELDAZA.CSLA.Library.Database.TrackDBUsage = ObvolorSettings.GetCommandFlag("DBTrack");
            ProfileTimer.Reset();
            int tknone = ProfileTimer.Push(">>>> CreatePdf");
            // Do the checkout 
            string mess = string.Empty;
            // Unlike CreatePDFs, this path does not check MySessionInfo for null.
            if (false == MySessionInfo.CanCheckOutItem(MyProcedure.ItemID, CheckOutType.View, ref mess))
            {
                if (MessageBox.Show(this, mess + Environment.NewLine + Environment.NewLine + "Do you want to continue to print the procedure?", "Procedure Is Checked Out", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            }

            // Debug files are opened before the PDF is made, so the rendering can write to them.
            CreateDebugFiles();
            Rtf2Pdf.PdfDebug = cbxDebug.Checked;
            // The watermark is None unless the ON button is checked.
            PrintWatermark tmpWM = (btnWaterMarkOn.Checked) ? (PrintWatermark)cbxWaterMark.SelectedValue : PrintWatermark.None;
            ChangeBarDefinition tmpCB = DetermineChangeBarSettings();
            int tokid = ProfileTimer.Push(">>>> CreatePdf.GetItemAndChildren");
            // The SelectedSlave here is the one on the document version config, not the dialog's.
            // A unit choice or a format with transition modifiers takes the unit-specific load.
            if (MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave > 0
                || (MyProcedure.ActiveFormat.PlantFormat.FormatData.TransData.UseTransitionModifier
                || MyProcedure.ActiveFormat.PlantFormat.FormatData.TransData.UseSpecificTransitionModifier))
                MyProcedure = ProcedureInfo.GetItemAndChildrenByUnit(MyProcedure.ItemID, 0, MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave);
            else
                MyProcedure = ProcedureInfo.GetItemAndChildren(MyProcedure.ItemID);
            ProfileTimer.Pop(tokid);
            // The dialog's Prefix, SaveLinks and page break options go to the status form with the
            // rest.
            frmPDFStatusForm pForm = new frmPDFStatusForm(MyProcedure, RevNumAndDate, tmpWM.ToString(), cbxDebug.Checked,
                cbxOrPgBrk.Checked, cbxOpenAfterCreate2.Checked, cbxOverwritePDF2.Checked, GetMultiunitPDFPath(), tmpCB, txbPDFName.Text,
                new System.Drawing.Point(Left, Bottom - 50), cbxBlankPgsForDuplex.Checked, _AllProcedures || Automatic, Prefix,SaveLinks,
                RemoveTrailingHardReturnsAndManualPageBreaks);
            // Placekeeper and summary are handed on only in the single-procedure path.
            pForm.MakePlaceKeeper = cbxGeneratePlacekeeper.Checked;
            pForm.MakeContinuousActionSummary = cbxGenerateConActSum.Checked;
            if (Automatic && cbxGenerateConActSum.Checked)
                pForm.OnlyShowContinuousActionSummary = true;
            // Timed separately, so the table shows how long the status form ran.
            int tknone2 = ProfileTimer.Push(">>>> frmStatus");
            pForm.ShowDialog();
            ProfileTimer.Pop(tknone2);
            // Clear the unit choice so later prints of this document version do not inherit it.
            MyProcedure.MyDocVersion.DocVersionConfig.SelectedSlave = 0;
            // The dialog is closed before the debug files are shown, so the files are not opened
            // behind it.
            this.Close();
            ShowDebugFiles();
            ProfileTimer.Pop(tknone);
            ProfileTimer.ShowTimerTable();
            if (ObvolorSettings.GetCommandFlag("DBTrack"))
            {
                Database.TrackDBUsage = false;
                Database.ShowDBTracking("DBTracking.txt");
            }
        }


        /// <summary>
        /// Builds the change bar settings passed to each status form from the ON and OFF buttons,
        /// the radios, the config and the procedure's format. OFF gives type Without. Otherwise the
        /// format default, the custom choice or the stored config supplies the text type, and the
        /// column is worked out at the end.
        /// </summary>
        private ChangeBarDefinition DetermineChangeBarSettings()
        {
            ChangeBarDefinition changeBarDefinition = new ChangeBarDefinition();
            if (btnChgBarOff.Checked)
            {
                changeBarDefinition.MyChangeBarType = PrintChangeBar.Without;
            }
            else
            {
                // Read from the current MyProcedure's format, which supplies the default message,
                // the column and the location list.
                ChangeBarData changeBarData = MyProcedure.ActiveFormat.PlantFormat.FormatData.ProcData.ChangeBarData;
                // The format default is used when that radio is selected, when there is no config,
                // or when the config says SpecByFormat.
                if (rbFormatDefault.Checked || _DocVersionConfig == null || _DocVersionConfig.Print_ChangeBar == PrintChangeBar.WithDefault)
                {
                    changeBarDefinition.MyChangeBarType = PrintChangeBar.WithDefault;
                    // Map the format's change bar message name to the text type. Any name other
                    // than the four listed falls through to UserSpecified.
                    changeBarDefinition.MyChangeBarText = changeBarData.ChangeBarMessage == "ChgID" ? PrintChangeBarText.ChgID :
                        changeBarData.ChangeBarMessage == "DateAndChgID" ? PrintChangeBarText.DateChgID :
                        changeBarData.ChangeBarMessage == "None" ? PrintChangeBarText.None :
                        changeBarData.ChangeBarMessage == "RevNum" ? PrintChangeBarText.RevNum : PrintChangeBarText.UserDef;
                }
                else if (rbCustom.Checked || _DocVersionConfig.Print_ChangeBar == PrintChangeBar.WithUserSpecified)
                {
                    // The custom choice keeps the stored location and takes the text type from the
                    // combo.
                    changeBarDefinition.MyChangeBarLoc = _DocVersionConfig.Print_ChangeBarLoc;
                    // The combo index is cast straight to PrintChangeBarText, so the list order
                    // must match the enum order.
                    changeBarDefinition.MyChangeBarText = (PrintChangeBarText)ppCmbxChgBarTxtType.SelectedIndex;
                }
                else
                {
                    // Reached only when neither radio is checked and the config is neither
                    // WithDefault nor WithUserSpecified. Both values then come from the config.
                    changeBarDefinition.MyChangeBarLoc = _DocVersionConfig.Print_ChangeBarLoc;
                    changeBarDefinition.MyChangeBarText = _DocVersionConfig.Print_ChangeBarText;
                }
                if (changeBarDefinition.MyChangeBarType != PrintChangeBar.Without)
                {
                    // The column comes either from the format's fixed column or from DefaultCBLoc.
                    // DefaultCBLoc is split on spaces and commas and indexed by the change bar
                    // location value. For example, "0 5 10" with location 1 gives column 5. Each
                    // entry must parse as an integer, and the location must be a valid index into
                    // the list.
                    changeBarDefinition.MyChangeBarColumn = changeBarData.AbsoluteFixedChangeColumn 
                        ? (int)changeBarData.FixedChangeColumn : 
                        Convert.ToInt32(changeBarData.DefaultCBLoc.Split(" ,".ToCharArray())[Convert.ToInt32(changeBarDefinition.MyChangeBarLoc)]);
                    // The verbatim string @"\n" is a backslash followed by n, not a line break, so
                    // the two lines are joined by those two characters. For example, "AB" and "CD"
                    // give the six characters "AB\nCD".
                    if (changeBarDefinition.MyChangeBarText == PrintChangeBarText.UserDef)
                        changeBarDefinition.MyChangeBarMessage = _DocVersionConfig.Print_UserCBMess1 + @"\n" + _DocVersionConfig.Print_UserCBMess2;
                }
            }
            return changeBarDefinition;
        }


        /// <summary>
        /// Runs the chosen mode under a wait cursor.
        /// </summary>
        private void btnCreatePDF_Click(object sender, EventArgs e)
        {

            // Refreshed on every click, so the compare setting follows the checkbox as it is now.
            Rtf2iTextSharp.DoingComparison = cbxDebug.Checked;

            // If Print All Procedures is checked, process all procedures, otherwise process only selected procedure.
            if (_AllProcedures)
            {
                this.Cursor = Cursors.WaitCursor;
                // Start time for the duration shown in debug mode.
                DateTime starttime = DateTime.Now;
                // For print-all, the multi-unit combo must have a selection, because SelectedItem
                // is used without a null check.
                _MultiunitPdfLocation = cbxMultiunitPdfLocation.SelectedItem.ToString();
                // Transition page number problems are cleared before the batch and reported after
                // it, so the report covers only this run.
                PromsPrinter.ClearTransPageNumProblems();
                CreatePDFs();
                PromsPrinter.ReportTransPageNumProblems();
                this.Cursor = Cursors.Default;
                if (ObvolorSettings.DebugMode)
                {
                    // Elapsed minutes are worked out from ticks. For example, 90 seconds shows as
                    // 1.5.
                    MessageBox.Show(string.Format("{0} Minutes to Print All Procedures",
                        TimeSpan.FromTicks(DateTime.Now.Ticks - starttime.Ticks).TotalMinutes), "Printing Duration",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Completed Successfully", "Print All Procedures",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // The dialog closes after the message box is dismissed.
                Close();
            }
            else
            {
                // For a single procedure the combo may be empty. In that case the stored location
                // keeps its earlier value.
                if (cbxMultiunitPdfLocation.SelectedItem != null) _MultiunitPdfLocation = cbxMultiunitPdfLocation.SelectedItem.ToString();
                this.Cursor = Cursors.WaitCursor;
                // CreatePDF closes the dialog itself after its status form returns, but not when
                // the user stops at the checkout question.
                CreatePDF();
                this.Cursor = Cursors.Default;
            }
        }

        private void btnPdfLocation_Click(object sender, EventArgs e)
        {
            // The folder browser opens at the current location.
            DlgBrowseFolder.SelectedPath = PDFPath;
            DialogResult result = DlgBrowseFolder.ShowDialog();
            if (result == DialogResult.OK)
            {
                // A cancelled browse leaves the box unchanged.
                txbPDFLocation.Text = DlgBrowseFolder.SelectedPath;
            }
        }
        #region Revision Number and Date

        /// <summary>
        /// These three properties read and write the text boxes directly, so the values are
        /// whatever the user typed.
        /// </summary>
        public string RevNum { get { return txbRevNum.Text; } set { txbRevNum.Text = value; } }

		public string RevDate { get { return txbRevDate.Text; } set { txbRevDate.Text = value; } }

		public string ReviewDate { get { return txbReviewDate.Text; } set { txbReviewDate.Text = value; } }
        
        /// <summary>
        /// The revision string handed to frmPDFStatusForm.
        /// </summary>
        public string RevNumAndDate
        {
            get
            {
                // The number is returned alone when there is no date, when the number already
                // holds a separator, or when the format uses neither revision-date style. Joining
                // in those cases would produce two separators.
                if (RevDate == "" || RevNum.Contains("\\") || RevNum.Contains("/") || !(MyProcedure.ActiveFormat.PlantFormat.FormatData.PrintData.RevDateWithForwardSlash || MyProcedure.ActiveFormat.PlantFormat.FormatData.PrintData.DoRevDate))
                    return RevNum;
                // Rejoin the number and date with the separator the format expects, which reverses
                // the split done in SetupForProcedure. For example, RevNum "5" and RevDate
                // "03/14/2021" with DoRevDate give "5/03/14/2021". With RevDateWithForwardSlash
                // they give "5\03/14/2021".
                return RevNum + (MyProcedure.ActiveFormat.PlantFormat.FormatData.PrintData.RevDateWithForwardSlash ? "\\" : "/") + RevDate;
            }
        }
        #endregion

        #region Handle Custom ChangeBar Options Controls
        /// <summary>
        /// Both the click and the CheckedChanged handlers lock the custom controls, so choosing the
        /// format default by code also disables them.
        /// </summary>
        private void rbFormatDefault_Click(object sender, EventArgs e)
        {
            SetCustomControls(false);
            ppGpbxUserSpecCB.Visible = false;
        }

        /// <summary>
        /// Enables/Disables controls on the Change Bar - Custom
        /// </summary>
        /// <param name="enabled"></param>
        private void SetCustomControls(bool enabled)
        {
            // The position combo and the two custom text boxes are switched together with the type
            // combo as one group.
            ppCmbxChgBarPos.Enabled = enabled;
            ppCmbxChgBarTxtType.Enabled = enabled;
            ppTxbxChangeBarUserMsgOne.Enabled = enabled;
            ppTxbxChangeBarUserMsgTwo.Enabled = enabled;
        }

        private void rbCustom_Click(object sender, EventArgs e)
        {
            SetCustomControls(true);
            ppGpbxUserSpecCB.Visible = true;
        }

        /// <summary>
        /// Also fires when this radio is unchecked, as when the custom radio is clicked.
        /// rbCustom_Click runs after it and enables the controls again.
        /// </summary>
        private void rbFormatDefault_CheckedChanged(object sender, EventArgs e)
        {
            SetCustomControls(false);
            ppGpbxUserSpecCB.Visible = false;
        }

        private void ppCmbxChgBarTxtType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Initializing) return;
            // Index 4 enables the two custom lines, as in SetupForProcedure.
            ppGpbxUserSpecTxt.Enabled = (ppCmbxChgBarTxtType.SelectedIndex == 4);
        }
        #endregion

        #region Date Handling
        /// <summary>
        /// Points the calendar at the revision date box and shows it.
        /// </summary>
        private void txbRevDate_Enter(object sender, EventArgs e)
        {
            txbDate = txbRevDate; // Control to Put Selected Date
            grpDateSelector.Text = "Select Revision Date";
            grpDateSelector.Visible = calDateSelector.Visible = true;
        }

        /// <summary>
        /// Hides the calendar, drops the target box and saves the typed date to the procedure
        /// config and the item.
        /// </summary>
        private void txbRevDate_Leave(object sender, EventArgs e)
        {
            if (_Initializing) return;
            txbDate = null;
            grpDateSelector.Visible = calDateSelector.Visible = false;
            ProcedureConfig pConfig = MyProcedure.MyConfig as ProcedureConfig;
            // Without a ProcedureConfig the typed date stays only in the box, where RevNumAndDate
            // still reads it.
            if (pConfig == null) return;
            // The date is saved to the item's config in the database as soon as the field is left,
            // not when the PDF is made.
            pConfig.Print_RevDate = txbRevDate.Text;
            // A fresh Item is fetched for the save, and the whole serialized config is written to
            // its content, so any other config change held in memory is saved too.
            using (WELDAZA.CSLA.Library.Item anItem = WELDAZA.CSLA.Library.Item.Get(this.MyProcedure.ItemID))
            {
                anItem.MyContent.Config = MyProcedure.MyConfig.ToString();
                anItem.Save();
            }
        }
        /// <summary>
        /// Same save as txbRevDate_Leave, for the review date.
        /// </summary>
        private void txbReviewDate_Leave(object sender, EventArgs e)
        {
            if (_Initializing) return;
            txbDate = null;
            grpDateSelector.Visible = calDateSelector.Visible = false;
            ProcedureConfig pConfig = MyProcedure.MyConfig as ProcedureConfig;
            if (pConfig == null) return;
            pConfig.Print_ReviewDate = txbReviewDate.Text;
            using (WELDAZA.CSLA.Library.Item anItem = WELDAZA.CSLA.Library.Item.Get(this.MyProcedure.ItemID))
            {
                anItem.MyContent.Config = MyProcedure.MyConfig.ToString();
                anItem.Save();
            }
        }

        /// <summary>
        /// Points the calendar at the review date box and shows it.
        /// </summary>
        private void txbReviewDate_Enter(object sender, EventArgs e)
        {
            txbDate = txbReviewDate; // Control to Put Selected Date
            grpDateSelector.Text = "Select Review Date";
            grpDateSelector.Visible = calDateSelector.Visible = true;
        }

        /// <summary>
        /// e.Start is the first day of the selected range, written in the short date format of the
        /// current culture.
        /// </summary>
        private void calDateSelector_DateSelected(object sender, DateRangeEventArgs e)
        {
            // The calendar writes into whichever date box last got focus. The Leave handlers clear
            // that target so stray selections are dropped.
            if (txbDate != null) txbDate.Text = e.Start.ToShortDateString();
        }

        /// <summary>
        /// Saves the typed revision number to the procedure config and the item.
        /// </summary>
        private void txbRevNum_Leave(object sender, EventArgs e)
        {
            if (_Initializing) return;
            ProcedureConfig pConfig = MyProcedure.MyConfig as ProcedureConfig;
            if (pConfig == null) return;
            // The revision number is likewise saved to the item on leave.
            pConfig.Print_Rev = txbRevNum.Text;
            using (WELDAZA.CSLA.Library.Item anItem = WELDAZA.CSLA.Library.Item.Get(this.MyProcedure.ItemID))
            {
                anItem.MyContent.Config = MyProcedure.MyConfig.ToString();
                anItem.Save();
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Container for the components created with it, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three tabs and the option checkboxes below them: General for the file,
        /// revision and debug fields, Settings for the change bar, watermark, duplex and multi-unit
        /// options, and Change Bars, hidden at first, for the custom change bar options. The
        /// multi-unit items are added in the order None, Unit Name, Unit Number, Unit Text, Unit
        /// ID. The SelectedSlave setter picks index 1, and GetMultiunitPDFPath matches their text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPrintProcedure));
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.btnPdfLocation = new DevComponents.DotNetBar.ButtonX();
            this.pbPDFsStatus = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.gpnlDebug = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.cbxDebugText = new System.Windows.Forms.CheckBox();
            this.cbxDebugPagination = new System.Windows.Forms.CheckBox();
            this.grpDateSelector = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.calDateSelector = new DevComponents.Editors.DateTimeAdv.MonthCalendarAdv();
            this.txbReviewDate = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txbRevDate = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txbPDFLocation = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.cbxOpenAfterCreate2 = new System.Windows.Forms.CheckBox();
            this.docVersionConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbxOverwritePDF2 = new System.Windows.Forms.CheckBox();
            this.txbRevNum = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblReviewDate = new DevComponents.DotNetBar.LabelX();
            this.lblRevDate = new DevComponents.DotNetBar.LabelX();
            this.lblRevNum = new DevComponents.DotNetBar.LabelX();
            this.txbPDFName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblPDFFileName = new DevComponents.DotNetBar.LabelX();
            this.lblPDFLoc = new DevComponents.DotNetBar.LabelX();
            this.tbGeneral = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.ppGpbxCBType = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.rbFormatDefault = new System.Windows.Forms.RadioButton();
            this.ppGpbxUserSpecCB = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.ppGpbxUserSpecTxt = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.label14 = new System.Windows.Forms.Label();
            this.ppTxbxChangeBarUserMsgTwo = new System.Windows.Forms.RichTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.ppTxbxChangeBarUserMsgOne = new System.Windows.Forms.RichTextBox();
            this.ppCmbxChgBarPos = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.label12 = new System.Windows.Forms.Label();
            this.ppCmbxChgBarTxtType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.label13 = new System.Windows.Forms.Label();
            this.tbChangeBars = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.lblMultiunitPdfLocation = new DevComponents.DotNetBar.LabelX();
            this.cbxMultiunitPdfLocation = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.muLocNone = new DevComponents.Editors.ComboItem();
            this.muLocName = new DevComponents.Editors.ComboItem();
            this.muLocNumber = new DevComponents.Editors.ComboItem();
            this.muLocText = new DevComponents.Editors.ComboItem();
            this.muLocID = new DevComponents.Editors.ComboItem();
            this.lblWatermarkS = new DevComponents.DotNetBar.LabelX();
            this.btnWaterMarkOff = new DevComponents.DotNetBar.ButtonX();
            this.btnChgBarOff = new DevComponents.DotNetBar.ButtonX();
            this.btnDuplxOff = new DevComponents.DotNetBar.ButtonX();
            this.lblAutoDuplexing = new DevComponents.DotNetBar.LabelX();
            this.btnDuplxOn = new DevComponents.DotNetBar.ButtonX();
            this.btnWaterMarkOn = new DevComponents.DotNetBar.ButtonX();
            this.cbxWaterMark = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lblChgBars = new DevComponents.DotNetBar.LabelX();
            this.btnChgBarOn = new DevComponents.DotNetBar.ButtonX();
            this.tbSettings = new DevComponents.DotNetBar.TabItem(this.components);
            this.btnCreatePDF = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.DlgBrowseFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.cbxDebug = new System.Windows.Forms.CheckBox();
            this.cbxOrPgBrk = new System.Windows.Forms.CheckBox();
            this.superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.cbxBlankPgsForDuplex = new System.Windows.Forms.CheckBox();
            this.cbxGeneratePlacekeeper = new System.Windows.Forms.CheckBox();
            this.cbxPDFLinks = new System.Windows.Forms.CheckBox();
            this.cbxRemoveManualPageBreaks = new System.Windows.Forms.CheckBox();
            this.cbxGenerateConActSum = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.gpnlDebug.SuspendLayout();
            this.grpDateSelector.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.docVersionConfigBindingSource)).BeginInit();
            this.tabControlPanel2.SuspendLayout();
            this.ppGpbxCBType.SuspendLayout();
            this.ppGpbxUserSpecCB.SuspendLayout();
            this.ppGpbxUserSpecTxt.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(125)))), ((int)(((byte)(125)))));
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.Controls.Add(this.tabControlPanel3);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Location = new System.Drawing.Point(2, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(613, 285);
            this.tabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.tbGeneral);
            this.tabControl1.Tabs.Add(this.tbSettings);
            this.tabControl1.Tabs.Add(this.tbChangeBars);
            this.tabControl1.Text = "tabControl1";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.AutoScroll = true;
            this.tabControlPanel3.Controls.Add(this.btnPdfLocation);
            this.tabControlPanel3.Controls.Add(this.pbPDFsStatus);
            this.tabControlPanel3.Controls.Add(this.gpnlDebug);
            this.tabControlPanel3.Controls.Add(this.grpDateSelector);
            this.tabControlPanel3.Controls.Add(this.txbReviewDate);
            this.tabControlPanel3.Controls.Add(this.txbRevDate);
            this.tabControlPanel3.Controls.Add(this.txbPDFLocation);
            this.tabControlPanel3.Controls.Add(this.cbxOpenAfterCreate2);
            this.tabControlPanel3.Controls.Add(this.cbxOverwritePDF2);
            this.tabControlPanel3.Controls.Add(this.txbRevNum);
            this.tabControlPanel3.Controls.Add(this.lblReviewDate);
            this.tabControlPanel3.Controls.Add(this.lblRevDate);
            this.tabControlPanel3.Controls.Add(this.lblRevNum);
            this.tabControlPanel3.Controls.Add(this.txbPDFName);
            this.tabControlPanel3.Controls.Add(this.lblPDFFileName);
            this.tabControlPanel3.Controls.Add(this.lblPDFLoc);
            this.tabControlPanel3.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 22);
            this.tabControlPanel3.Margin = new System.Windows.Forms.Padding(2);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(613, 263);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.tbGeneral;
            // 
            // btnPdfLocation
            // 
            this.btnPdfLocation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPdfLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPdfLocation.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPdfLocation.Image = ((System.Drawing.Image)(resources.GetObject("btnPdfLocation.Image")));
            this.btnPdfLocation.Location = new System.Drawing.Point(578, 7);
            this.btnPdfLocation.Name = "btnPdfLocation";
            this.btnPdfLocation.Size = new System.Drawing.Size(20, 19);
            this.btnPdfLocation.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnPdfLocation.TabIndex = 100;
            this.btnPdfLocation.Click += new System.EventHandler(this.btnPdfLocation_Click);
            // 
            // pbPDFsStatus
            // 
            this.pbPDFsStatus.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pbPDFsStatus.Location = new System.Drawing.Point(7, 220);
            this.pbPDFsStatus.Name = "pbPDFsStatus";
            this.pbPDFsStatus.Size = new System.Drawing.Size(539, 23);
            this.pbPDFsStatus.TabIndex = 87;
            this.pbPDFsStatus.Text = "Procedures Converted to PDF";
            this.pbPDFsStatus.Visible = false;
            // 
            // gpnlDebug
            // 
            this.gpnlDebug.BackColor = System.Drawing.Color.Transparent;
            this.gpnlDebug.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpnlDebug.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpnlDebug.Controls.Add(this.cbxDebugText);
            this.gpnlDebug.Controls.Add(this.cbxDebugPagination);
            this.gpnlDebug.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpnlDebug.Location = new System.Drawing.Point(401, 75);
            this.gpnlDebug.Margin = new System.Windows.Forms.Padding(2);
            this.gpnlDebug.Name = "gpnlDebug";
            this.gpnlDebug.Size = new System.Drawing.Size(90, 74);
            this.gpnlDebug.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.gpnlDebug.Style.BackColorGradientAngle = 90;
            this.gpnlDebug.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gpnlDebug.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpnlDebug.Style.BorderBottomWidth = 1;
            this.gpnlDebug.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpnlDebug.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpnlDebug.Style.BorderLeftWidth = 1;
            this.gpnlDebug.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpnlDebug.Style.BorderRightWidth = 1;
            this.gpnlDebug.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpnlDebug.Style.BorderTopWidth = 1;
            this.gpnlDebug.Style.CornerDiameter = 4;
            this.gpnlDebug.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpnlDebug.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpnlDebug.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.gpnlDebug.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpnlDebug.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpnlDebug.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpnlDebug.TabIndex = 86;
            this.gpnlDebug.Text = "Debug";
            // 
            // cbxDebugText
            // 
            this.cbxDebugText.AutoSize = true;
            this.cbxDebugText.BackColor = System.Drawing.Color.Transparent;
            this.cbxDebugText.Location = new System.Drawing.Point(8, 30);
            this.cbxDebugText.Margin = new System.Windows.Forms.Padding(2);
            this.cbxDebugText.Name = "cbxDebugText";
            this.cbxDebugText.Size = new System.Drawing.Size(47, 17);
            this.cbxDebugText.TabIndex = 1;
            this.cbxDebugText.Text = "Text";
            this.cbxDebugText.UseVisualStyleBackColor = false;
            // 
            // cbxDebugPagination
            // 
            this.cbxDebugPagination.AutoSize = true;
            this.cbxDebugPagination.BackColor = System.Drawing.Color.Transparent;
            this.cbxDebugPagination.Location = new System.Drawing.Point(9, 7);
            this.cbxDebugPagination.Margin = new System.Windows.Forms.Padding(2);
            this.cbxDebugPagination.Name = "cbxDebugPagination";
            this.cbxDebugPagination.Size = new System.Drawing.Size(76, 17);
            this.cbxDebugPagination.TabIndex = 0;
            this.cbxDebugPagination.Text = "Pagination";
            this.cbxDebugPagination.UseVisualStyleBackColor = false;
            // 
            // grpDateSelector
            // 
            this.grpDateSelector.BackColor = System.Drawing.Color.Transparent;
            this.grpDateSelector.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpDateSelector.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpDateSelector.Controls.Add(this.calDateSelector);
            this.grpDateSelector.DisabledBackColor = System.Drawing.Color.Empty;
            this.grpDateSelector.Location = new System.Drawing.Point(197, 75);
            this.grpDateSelector.Margin = new System.Windows.Forms.Padding(2);
            this.grpDateSelector.Name = "grpDateSelector";
            this.grpDateSelector.Size = new System.Drawing.Size(195, 154);
            this.grpDateSelector.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.grpDateSelector.Style.BackColorGradientAngle = 90;
            this.grpDateSelector.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.grpDateSelector.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpDateSelector.Style.BorderBottomWidth = 1;
            this.grpDateSelector.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpDateSelector.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpDateSelector.Style.BorderLeftWidth = 1;
            this.grpDateSelector.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpDateSelector.Style.BorderRightWidth = 1;
            this.grpDateSelector.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpDateSelector.Style.BorderTopWidth = 1;
            this.grpDateSelector.Style.CornerDiameter = 4;
            this.grpDateSelector.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpDateSelector.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpDateSelector.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpDateSelector.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.grpDateSelector.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpDateSelector.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpDateSelector.TabIndex = 85;
            this.grpDateSelector.Text = "Select Revision Date";
            this.grpDateSelector.Visible = false;
            // 
            // calDateSelector
            // 
            this.calDateSelector.AutoSize = true;
            this.calDateSelector.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.calDateSelector.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.calDateSelector.BackgroundStyle.BorderBottomWidth = 1;
            this.calDateSelector.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.calDateSelector.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.calDateSelector.BackgroundStyle.BorderLeftWidth = 1;
            this.calDateSelector.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.calDateSelector.BackgroundStyle.BorderRightWidth = 1;
            this.calDateSelector.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.calDateSelector.BackgroundStyle.BorderTopWidth = 1;
            this.calDateSelector.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.calDateSelector.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.calDateSelector.ContainerControlProcessDialogKey = true;
            this.calDateSelector.DisplayMonth = new System.DateTime(2010, 8, 1, 0, 0, 0, 0);
            this.calDateSelector.Location = new System.Drawing.Point(10, 2);
            this.calDateSelector.Margin = new System.Windows.Forms.Padding(2);
            this.calDateSelector.Name = "calDateSelector";
            this.calDateSelector.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.calDateSelector.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.calDateSelector.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.calDateSelector.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.calDateSelector.Size = new System.Drawing.Size(170, 131);
            this.calDateSelector.TabIndex = 84;
            this.calDateSelector.Text = "monthCalendarAdv1";
            this.calDateSelector.Visible = false;
            this.calDateSelector.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.calDateSelector_DateSelected);
            // 
            // txbReviewDate
            // 
            this.txbReviewDate.Border.Class = "TextBoxBorder";
            this.txbReviewDate.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txbReviewDate.Location = new System.Drawing.Point(102, 140);
            this.txbReviewDate.Margin = new System.Windows.Forms.Padding(2);
            this.txbReviewDate.Name = "txbReviewDate";
            this.txbReviewDate.Size = new System.Drawing.Size(91, 20);
            this.txbReviewDate.TabIndex = 83;
            this.txbReviewDate.Enter += new System.EventHandler(this.txbReviewDate_Enter);
            this.txbReviewDate.Leave += new System.EventHandler(this.txbReviewDate_Leave);
            // 
            // txbRevDate
            // 
            this.txbRevDate.Border.Class = "TextBoxBorder";
            this.txbRevDate.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txbRevDate.Location = new System.Drawing.Point(102, 107);
            this.txbRevDate.Margin = new System.Windows.Forms.Padding(2);
            this.txbRevDate.Name = "txbRevDate";
            this.txbRevDate.Size = new System.Drawing.Size(91, 20);
            this.txbRevDate.TabIndex = 82;
            this.txbRevDate.Enter += new System.EventHandler(this.txbRevDate_Enter);
            this.txbRevDate.Leave += new System.EventHandler(this.txbRevDate_Leave);
            // 
            // txbPDFLocation
            // 
            this.txbPDFLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txbPDFLocation.Border.Class = "TextBoxBorder";
            this.txbPDFLocation.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txbPDFLocation.Location = new System.Drawing.Point(102, 8);
            this.txbPDFLocation.Margin = new System.Windows.Forms.Padding(2);
            this.txbPDFLocation.Name = "txbPDFLocation";
            this.txbPDFLocation.Size = new System.Drawing.Size(464, 20);
            this.txbPDFLocation.TabIndex = 81;
            this.txbPDFLocation.WatermarkText = "PDF Location";
            this.txbPDFLocation.Leave += new System.EventHandler(this.txbPDFLocation_Leave);
            // 
            // cbxOpenAfterCreate2
            // 
            this.cbxOpenAfterCreate2.AutoSize = true;
            this.cbxOpenAfterCreate2.BackColor = System.Drawing.Color.Transparent;
            this.cbxOpenAfterCreate2.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.docVersionConfigBindingSource, "Print_AlwaysViewPDFAfterCreate", true));
            this.cbxOpenAfterCreate2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxOpenAfterCreate2.Location = new System.Drawing.Point(7, 220);
            this.cbxOpenAfterCreate2.Margin = new System.Windows.Forms.Padding(2);
            this.cbxOpenAfterCreate2.Name = "cbxOpenAfterCreate2";
            this.cbxOpenAfterCreate2.Size = new System.Drawing.Size(145, 19);
            this.cbxOpenAfterCreate2.TabIndex = 80;
            this.cbxOpenAfterCreate2.Text = "View PDF After Create";
            this.cbxOpenAfterCreate2.UseVisualStyleBackColor = false;
            // 
            // docVersionConfigBindingSource
            // 
            this.docVersionConfigBindingSource.DataSource = typeof(WELDAZA.CSLA.Library.DocVersionConfig);
            // 
            // cbxOverwritePDF2
            // 
            this.cbxOverwritePDF2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxOverwritePDF2.AutoSize = true;
            this.cbxOverwritePDF2.BackColor = System.Drawing.Color.Transparent;
            this.cbxOverwritePDF2.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.docVersionConfigBindingSource, "Print_AlwaysOverwritePDF", true));
            this.cbxOverwritePDF2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxOverwritePDF2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxOverwritePDF2.Location = new System.Drawing.Point(452, 39);
            this.cbxOverwritePDF2.Margin = new System.Windows.Forms.Padding(2);
            this.cbxOverwritePDF2.Name = "cbxOverwritePDF2";
            this.cbxOverwritePDF2.Size = new System.Drawing.Size(127, 19);
            this.cbxOverwritePDF2.TabIndex = 79;
            this.cbxOverwritePDF2.Text = "Overwrite PDF File";
            this.cbxOverwritePDF2.UseVisualStyleBackColor = false;
            // 
            // txbRevNum
            // 
            this.txbRevNum.Border.Class = "TextBoxBorder";
            this.txbRevNum.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txbRevNum.Location = new System.Drawing.Point(102, 75);
            this.txbRevNum.Margin = new System.Windows.Forms.Padding(2);
            this.txbRevNum.Name = "txbRevNum";
            this.txbRevNum.Size = new System.Drawing.Size(91, 20);
            this.txbRevNum.TabIndex = 73;
            this.txbRevNum.Leave += new System.EventHandler(this.txbRevNum_Leave);
            // 
            // lblReviewDate
            // 
            this.lblReviewDate.BackColor = System.Drawing.Color.Transparent;
            this.lblReviewDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblReviewDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReviewDate.Location = new System.Drawing.Point(7, 140);
            this.lblReviewDate.Margin = new System.Windows.Forms.Padding(2);
            this.lblReviewDate.Name = "lblReviewDate";
            this.lblReviewDate.Size = new System.Drawing.Size(86, 19);
            this.lblReviewDate.TabIndex = 72;
            this.lblReviewDate.Text = "Review Date";
            this.lblReviewDate.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // lblRevDate
            // 
            this.lblRevDate.BackColor = System.Drawing.Color.Transparent;
            this.lblRevDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRevDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRevDate.Location = new System.Drawing.Point(7, 107);
            this.lblRevDate.Margin = new System.Windows.Forms.Padding(2);
            this.lblRevDate.Name = "lblRevDate";
            this.lblRevDate.Size = new System.Drawing.Size(86, 19);
            this.lblRevDate.TabIndex = 71;
            this.lblRevDate.Text = "Revision Date";
            this.lblRevDate.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // lblRevNum
            // 
            this.lblRevNum.BackColor = System.Drawing.Color.Transparent;
            this.lblRevNum.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblRevNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRevNum.Location = new System.Drawing.Point(7, 75);
            this.lblRevNum.Margin = new System.Windows.Forms.Padding(2);
            this.lblRevNum.Name = "lblRevNum";
            this.lblRevNum.Size = new System.Drawing.Size(86, 19);
            this.lblRevNum.TabIndex = 70;
            this.lblRevNum.Text = "Revision Number";
            this.lblRevNum.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // txbPDFName
            // 
            this.txbPDFName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txbPDFName.Border.Class = "TextBoxBorder";
            this.txbPDFName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txbPDFName.Location = new System.Drawing.Point(102, 39);
            this.txbPDFName.Name = "txbPDFName";
            this.txbPDFName.Size = new System.Drawing.Size(308, 20);
            this.txbPDFName.TabIndex = 8;
            // 
            // lblPDFFileName
            // 
            this.lblPDFFileName.BackColor = System.Drawing.Color.Transparent;
            this.lblPDFFileName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblPDFFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPDFFileName.Location = new System.Drawing.Point(7, 34);
            this.lblPDFFileName.Name = "lblPDFFileName";
            this.lblPDFFileName.Size = new System.Drawing.Size(86, 19);
            this.lblPDFFileName.TabIndex = 7;
            this.lblPDFFileName.Text = "PDF Name";
            this.lblPDFFileName.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // lblPDFLoc
            // 
            this.lblPDFLoc.BackColor = System.Drawing.Color.Transparent;
            this.lblPDFLoc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblPDFLoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPDFLoc.Location = new System.Drawing.Point(7, 3);
            this.lblPDFLoc.Margin = new System.Windows.Forms.Padding(2);
            this.lblPDFLoc.Name = "lblPDFLoc";
            this.lblPDFLoc.Size = new System.Drawing.Size(86, 19);
            this.lblPDFLoc.TabIndex = 4;
            this.lblPDFLoc.Text = "PDF Location";
            this.lblPDFLoc.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // tbGeneral
            // 
            this.tbGeneral.AttachedControl = this.tabControlPanel3;
            this.tbGeneral.Name = "tbGeneral";
            this.tbGeneral.Text = "General";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.ppGpbxCBType);
            this.tabControlPanel2.Controls.Add(this.ppGpbxUserSpecCB);
            this.tabControlPanel2.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 22);
            this.tabControlPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(613, 263);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.tbChangeBars;
            // 
            // ppGpbxCBType
            // 
            this.ppGpbxCBType.BackColor = System.Drawing.Color.Transparent;
            this.ppGpbxCBType.CanvasColor = System.Drawing.SystemColors.Control;
            this.ppGpbxCBType.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ppGpbxCBType.Controls.Add(this.rbCustom);
            this.ppGpbxCBType.Controls.Add(this.rbFormatDefault);
            this.ppGpbxCBType.DisabledBackColor = System.Drawing.Color.Empty;
            this.ppGpbxCBType.Location = new System.Drawing.Point(41, 10);
            this.ppGpbxCBType.Margin = new System.Windows.Forms.Padding(2);
            this.ppGpbxCBType.Name = "ppGpbxCBType";
            this.ppGpbxCBType.Size = new System.Drawing.Size(426, 45);
            this.ppGpbxCBType.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.ppGpbxCBType.Style.BackColorGradientAngle = 90;
            this.ppGpbxCBType.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ppGpbxCBType.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxCBType.Style.BorderBottomWidth = 1;
            this.ppGpbxCBType.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ppGpbxCBType.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxCBType.Style.BorderLeftWidth = 1;
            this.ppGpbxCBType.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxCBType.Style.BorderRightWidth = 1;
            this.ppGpbxCBType.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxCBType.Style.BorderTopWidth = 1;
            this.ppGpbxCBType.Style.CornerDiameter = 4;
            this.ppGpbxCBType.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.ppGpbxCBType.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.ppGpbxCBType.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ppGpbxCBType.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.ppGpbxCBType.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ppGpbxCBType.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ppGpbxCBType.TabIndex = 54;
            this.ppGpbxCBType.Text = "Type";
            // 
            // rbCustom
            // 
            this.rbCustom.AutoSize = true;
            this.rbCustom.Location = new System.Drawing.Point(197, 4);
            this.rbCustom.Margin = new System.Windows.Forms.Padding(2);
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.Size = new System.Drawing.Size(175, 17);
            this.rbCustom.TabIndex = 1;
            this.rbCustom.TabStop = true;
            this.rbCustom.Text = "Override Change Bar Text Type";
            this.rbCustom.UseVisualStyleBackColor = true;
            this.rbCustom.Click += new System.EventHandler(this.rbCustom_Click);
            // 
            // rbFormatDefault
            // 
            this.rbFormatDefault.AutoSize = true;
            this.rbFormatDefault.Location = new System.Drawing.Point(26, 4);
            this.rbFormatDefault.Margin = new System.Windows.Forms.Padding(2);
            this.rbFormatDefault.Name = "rbFormatDefault";
            this.rbFormatDefault.Size = new System.Drawing.Size(94, 17);
            this.rbFormatDefault.TabIndex = 0;
            this.rbFormatDefault.TabStop = true;
            this.rbFormatDefault.Text = "Format Default";
            this.rbFormatDefault.UseVisualStyleBackColor = true;
            this.rbFormatDefault.CheckedChanged += new System.EventHandler(this.rbFormatDefault_CheckedChanged);
            this.rbFormatDefault.Click += new System.EventHandler(this.rbFormatDefault_Click);
            // 
            // ppGpbxUserSpecCB
            // 
            this.ppGpbxUserSpecCB.BackColor = System.Drawing.Color.Transparent;
            this.ppGpbxUserSpecCB.CanvasColor = System.Drawing.SystemColors.Control;
            this.ppGpbxUserSpecCB.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ppGpbxUserSpecCB.Controls.Add(this.ppGpbxUserSpecTxt);
            this.ppGpbxUserSpecCB.Controls.Add(this.ppCmbxChgBarPos);
            this.ppGpbxUserSpecCB.Controls.Add(this.label12);
            this.ppGpbxUserSpecCB.Controls.Add(this.ppCmbxChgBarTxtType);
            this.ppGpbxUserSpecCB.Controls.Add(this.label13);
            this.ppGpbxUserSpecCB.DisabledBackColor = System.Drawing.Color.Empty;
            this.ppGpbxUserSpecCB.Location = new System.Drawing.Point(41, 68);
            this.ppGpbxUserSpecCB.Margin = new System.Windows.Forms.Padding(2);
            this.ppGpbxUserSpecCB.Name = "ppGpbxUserSpecCB";
            this.ppGpbxUserSpecCB.Size = new System.Drawing.Size(426, 130);
            this.ppGpbxUserSpecCB.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.ppGpbxUserSpecCB.Style.BackColorGradientAngle = 90;
            this.ppGpbxUserSpecCB.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ppGpbxUserSpecCB.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxUserSpecCB.Style.BorderBottomWidth = 1;
            this.ppGpbxUserSpecCB.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ppGpbxUserSpecCB.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxUserSpecCB.Style.BorderLeftWidth = 1;
            this.ppGpbxUserSpecCB.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxUserSpecCB.Style.BorderRightWidth = 1;
            this.ppGpbxUserSpecCB.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxUserSpecCB.Style.BorderTopWidth = 1;
            this.ppGpbxUserSpecCB.Style.CornerDiameter = 4;
            this.ppGpbxUserSpecCB.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.ppGpbxUserSpecCB.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.ppGpbxUserSpecCB.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ppGpbxUserSpecCB.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.ppGpbxUserSpecCB.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ppGpbxUserSpecCB.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ppGpbxUserSpecCB.TabIndex = 53;
            this.ppGpbxUserSpecCB.Text = "Override Change Bar Text Type";
            // 
            // ppGpbxUserSpecTxt
            // 
            this.ppGpbxUserSpecTxt.CanvasColor = System.Drawing.SystemColors.Control;
            this.ppGpbxUserSpecTxt.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ppGpbxUserSpecTxt.Controls.Add(this.label14);
            this.ppGpbxUserSpecTxt.Controls.Add(this.ppTxbxChangeBarUserMsgTwo);
            this.ppGpbxUserSpecTxt.Controls.Add(this.label15);
            this.ppGpbxUserSpecTxt.Controls.Add(this.ppTxbxChangeBarUserMsgOne);
            this.ppGpbxUserSpecTxt.DisabledBackColor = System.Drawing.Color.Empty;
            this.ppGpbxUserSpecTxt.Location = new System.Drawing.Point(242, 14);
            this.ppGpbxUserSpecTxt.Margin = new System.Windows.Forms.Padding(2);
            this.ppGpbxUserSpecTxt.Name = "ppGpbxUserSpecTxt";
            this.ppGpbxUserSpecTxt.Size = new System.Drawing.Size(158, 85);
            this.ppGpbxUserSpecTxt.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.ppGpbxUserSpecTxt.Style.BackColorGradientAngle = 90;
            this.ppGpbxUserSpecTxt.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ppGpbxUserSpecTxt.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxUserSpecTxt.Style.BorderBottomWidth = 1;
            this.ppGpbxUserSpecTxt.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ppGpbxUserSpecTxt.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxUserSpecTxt.Style.BorderLeftWidth = 1;
            this.ppGpbxUserSpecTxt.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxUserSpecTxt.Style.BorderRightWidth = 1;
            this.ppGpbxUserSpecTxt.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ppGpbxUserSpecTxt.Style.BorderTopWidth = 1;
            this.ppGpbxUserSpecTxt.Style.CornerDiameter = 4;
            this.ppGpbxUserSpecTxt.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.ppGpbxUserSpecTxt.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.ppGpbxUserSpecTxt.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ppGpbxUserSpecTxt.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.ppGpbxUserSpecTxt.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ppGpbxUserSpecTxt.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ppGpbxUserSpecTxt.TabIndex = 51;
            this.ppGpbxUserSpecTxt.Text = "Custom Change Bar Text";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(34, 11);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "Line one";
            // 
            // ppTxbxChangeBarUserMsgTwo
            // 
            this.ppTxbxChangeBarUserMsgTwo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.docVersionConfigBindingSource, "Print_UserCBMess2", true));
            this.ppTxbxChangeBarUserMsgTwo.Location = new System.Drawing.Point(89, 38);
            this.ppTxbxChangeBarUserMsgTwo.Margin = new System.Windows.Forms.Padding(2);
            this.ppTxbxChangeBarUserMsgTwo.Multiline = false;
            this.ppTxbxChangeBarUserMsgTwo.Name = "ppTxbxChangeBarUserMsgTwo";
            this.ppTxbxChangeBarUserMsgTwo.Size = new System.Drawing.Size(44, 20);
            this.ppTxbxChangeBarUserMsgTwo.TabIndex = 2;
            this.ppTxbxChangeBarUserMsgTwo.Text = "";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(37, 41);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(47, 13);
            this.label15.TabIndex = 5;
            this.label15.Text = "Line two";
            // 
            // ppTxbxChangeBarUserMsgOne
            // 
            this.ppTxbxChangeBarUserMsgOne.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.docVersionConfigBindingSource, "Print_UserCBMess1", true));
            this.ppTxbxChangeBarUserMsgOne.Location = new System.Drawing.Point(89, 9);
            this.ppTxbxChangeBarUserMsgOne.Margin = new System.Windows.Forms.Padding(2);
            this.ppTxbxChangeBarUserMsgOne.Multiline = false;
            this.ppTxbxChangeBarUserMsgOne.Name = "ppTxbxChangeBarUserMsgOne";
            this.ppTxbxChangeBarUserMsgOne.Size = new System.Drawing.Size(44, 20);
            this.ppTxbxChangeBarUserMsgOne.TabIndex = 1;
            this.ppTxbxChangeBarUserMsgOne.Text = "";
            // 
            // ppCmbxChgBarPos
            // 
            this.ppCmbxChgBarPos.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.docVersionConfigBindingSource, "Print_ChangeBarLoc", true));
            this.ppCmbxChgBarPos.DisplayMember = "Text";
            this.ppCmbxChgBarPos.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ppCmbxChgBarPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ppCmbxChgBarPos.FormattingEnabled = true;
            this.ppCmbxChgBarPos.ItemHeight = 14;
            this.ppCmbxChgBarPos.Location = new System.Drawing.Point(82, 80);
            this.ppCmbxChgBarPos.Margin = new System.Windows.Forms.Padding(2);
            this.ppCmbxChgBarPos.Name = "ppCmbxChgBarPos";
            this.ppCmbxChgBarPos.Size = new System.Drawing.Size(135, 20);
            this.ppCmbxChgBarPos.TabIndex = 48;
            this.ppCmbxChgBarPos.Visible = false;
            this.ppCmbxChgBarPos.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ppCmbxChgBarPos.WatermarkText = "select change bar position";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(34, 82);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(44, 13);
            this.label12.TabIndex = 9;
            this.label12.Text = "Position";
            this.label12.Visible = false;
            // 
            // ppCmbxChgBarTxtType
            // 
            this.ppCmbxChgBarTxtType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.docVersionConfigBindingSource, "Print_ChangeBarText", true));
            this.ppCmbxChgBarTxtType.DisplayMember = "Text";
            this.ppCmbxChgBarTxtType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ppCmbxChgBarTxtType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ppCmbxChgBarTxtType.FormattingEnabled = true;
            this.ppCmbxChgBarTxtType.ItemHeight = 14;
            this.ppCmbxChgBarTxtType.Location = new System.Drawing.Point(82, 40);
            this.ppCmbxChgBarTxtType.Margin = new System.Windows.Forms.Padding(2);
            this.ppCmbxChgBarTxtType.Name = "ppCmbxChgBarTxtType";
            this.ppCmbxChgBarTxtType.Size = new System.Drawing.Size(140, 20);
            this.ppCmbxChgBarTxtType.TabIndex = 48;
            this.ppCmbxChgBarTxtType.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ppCmbxChgBarTxtType.WatermarkText = "select change bar text type";
            this.ppCmbxChgBarTxtType.SelectedIndexChanged += new System.EventHandler(this.ppCmbxChgBarTxtType_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(25, 41);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(55, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "Text Type";
            // 
            // tbChangeBars
            // 
            this.tbChangeBars.AttachedControl = this.tabControlPanel2;
            this.tbChangeBars.Name = "tbChangeBars";
            this.tbChangeBars.Text = "Change Bars";
            this.tbChangeBars.Visible = false;
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.lblMultiunitPdfLocation);
            this.tabControlPanel1.Controls.Add(this.cbxMultiunitPdfLocation);
            this.tabControlPanel1.Controls.Add(this.lblWatermarkS);
            this.tabControlPanel1.Controls.Add(this.btnWaterMarkOff);
            this.tabControlPanel1.Controls.Add(this.btnChgBarOff);
            this.tabControlPanel1.Controls.Add(this.btnDuplxOff);
            this.tabControlPanel1.Controls.Add(this.lblAutoDuplexing);
            this.tabControlPanel1.Controls.Add(this.btnDuplxOn);
            this.tabControlPanel1.Controls.Add(this.btnWaterMarkOn);
            this.tabControlPanel1.Controls.Add(this.cbxWaterMark);
            this.tabControlPanel1.Controls.Add(this.lblChgBars);
            this.tabControlPanel1.Controls.Add(this.btnChgBarOn);
            this.tabControlPanel1.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 22);
            this.tabControlPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(613, 263);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 5;
            this.tabControlPanel1.TabItem = this.tbSettings;
            // 
            // lblMultiunitPdfLocation
            // 
            this.lblMultiunitPdfLocation.BackColor = System.Drawing.Color.Transparent;
            this.lblMultiunitPdfLocation.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblMultiunitPdfLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMultiunitPdfLocation.Location = new System.Drawing.Point(26, 17);
            this.lblMultiunitPdfLocation.Margin = new System.Windows.Forms.Padding(2);
            this.lblMultiunitPdfLocation.Name = "lblMultiunitPdfLocation";
            this.lblMultiunitPdfLocation.Size = new System.Drawing.Size(127, 19);
            this.lblMultiunitPdfLocation.TabIndex = 108;
            this.lblMultiunitPdfLocation.Text = "Multi Unit PDF Location";
            this.lblMultiunitPdfLocation.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblMultiunitPdfLocation.Visible = false;
            // 
            // cbxMultiunitPdfLocation
            // 
            this.cbxMultiunitPdfLocation.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.docVersionConfigBindingSource, "Print_Watermark", true));
            this.cbxMultiunitPdfLocation.DisplayMember = "Text";
            this.cbxMultiunitPdfLocation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxMultiunitPdfLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMultiunitPdfLocation.FormattingEnabled = true;
            this.cbxMultiunitPdfLocation.ItemHeight = 14;
            this.cbxMultiunitPdfLocation.Items.AddRange(new object[] {
            this.muLocNone,
            this.muLocName,
            this.muLocNumber,
            this.muLocText,
            this.muLocID});
            this.cbxMultiunitPdfLocation.Location = new System.Drawing.Point(160, 17);
            this.cbxMultiunitPdfLocation.Margin = new System.Windows.Forms.Padding(2);
            this.cbxMultiunitPdfLocation.Name = "cbxMultiunitPdfLocation";
            this.cbxMultiunitPdfLocation.Size = new System.Drawing.Size(298, 20);
            this.cbxMultiunitPdfLocation.TabIndex = 107;
            this.cbxMultiunitPdfLocation.Visible = false;
            this.cbxMultiunitPdfLocation.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxMultiunitPdfLocation.WatermarkText = "select watermark option";
            // 
            // muLocNone
            // 
            this.muLocNone.Text = "None";
            // 
            // muLocName
            // 
            this.muLocName.Text = "Unit Name";
            // 
            // muLocNumber
            // 
            this.muLocNumber.Text = "Unit Number";
            // 
            // muLocText
            // 
            this.muLocText.Text = "Unit Text";
            // 
            // muLocID
            // 
            this.muLocID.Text = "Unit ID";
            // 
            // lblWatermarkS
            // 
            this.lblWatermarkS.BackColor = System.Drawing.Color.Transparent;
            this.lblWatermarkS.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblWatermarkS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWatermarkS.Location = new System.Drawing.Point(26, 71);
            this.lblWatermarkS.Margin = new System.Windows.Forms.Padding(2);
            this.lblWatermarkS.Name = "lblWatermarkS";
            this.lblWatermarkS.Size = new System.Drawing.Size(86, 19);
            this.lblWatermarkS.TabIndex = 106;
            this.lblWatermarkS.Text = "Watermark";
            this.lblWatermarkS.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // btnWaterMarkOff
            // 
            this.btnWaterMarkOff.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnWaterMarkOff.Checked = true;
            this.btnWaterMarkOff.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnWaterMarkOff.Location = new System.Drawing.Point(160, 71);
            this.btnWaterMarkOff.Margin = new System.Windows.Forms.Padding(2);
            this.btnWaterMarkOff.Name = "btnWaterMarkOff";
            this.btnWaterMarkOff.Size = new System.Drawing.Size(34, 19);
            this.btnWaterMarkOff.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnWaterMarkOff.TabIndex = 93;
            this.btnWaterMarkOff.Text = "OFF";
            this.btnWaterMarkOff.Click += new System.EventHandler(this.btnAdvWaterMarkOff_Click);
            // 
            // btnChgBarOff
            // 
            this.btnChgBarOff.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnChgBarOff.Checked = true;
            this.btnChgBarOff.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnChgBarOff.Location = new System.Drawing.Point(160, 45);
            this.btnChgBarOff.Margin = new System.Windows.Forms.Padding(2);
            this.btnChgBarOff.Name = "btnChgBarOff";
            this.btnChgBarOff.Size = new System.Drawing.Size(34, 19);
            this.btnChgBarOff.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnChgBarOff.TabIndex = 92;
            this.btnChgBarOff.Text = "OFF";
            this.btnChgBarOff.Click += new System.EventHandler(this.btnAvChgBarOff_Click);
            // 
            // btnDuplxOff
            // 
            this.btnDuplxOff.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDuplxOff.Checked = true;
            this.btnDuplxOff.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDuplxOff.Location = new System.Drawing.Point(160, 98);
            this.btnDuplxOff.Margin = new System.Windows.Forms.Padding(2);
            this.btnDuplxOff.Name = "btnDuplxOff";
            this.btnDuplxOff.Size = new System.Drawing.Size(33, 19);
            this.btnDuplxOff.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDuplxOff.TabIndex = 91;
            this.btnDuplxOff.Text = "OFF";
            this.btnDuplxOff.Click += new System.EventHandler(this.btnAdvDuplxOff_Click);
            // 
            // lblAutoDuplexing
            // 
            this.lblAutoDuplexing.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoDuplexing.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblAutoDuplexing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAutoDuplexing.Location = new System.Drawing.Point(26, 98);
            this.lblAutoDuplexing.Margin = new System.Windows.Forms.Padding(2);
            this.lblAutoDuplexing.Name = "lblAutoDuplexing";
            this.lblAutoDuplexing.Size = new System.Drawing.Size(86, 19);
            this.lblAutoDuplexing.TabIndex = 90;
            this.lblAutoDuplexing.Text = "Auto Duplexing";
            this.lblAutoDuplexing.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // btnDuplxOn
            // 
            this.btnDuplxOn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDuplxOn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDuplxOn.Location = new System.Drawing.Point(119, 98);
            this.btnDuplxOn.Margin = new System.Windows.Forms.Padding(2);
            this.btnDuplxOn.Name = "btnDuplxOn";
            this.btnDuplxOn.Size = new System.Drawing.Size(34, 19);
            this.btnDuplxOn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDuplxOn.TabIndex = 89;
            this.btnDuplxOn.Text = "ON";
            this.btnDuplxOn.Click += new System.EventHandler(this.btnAdvDuplxOn_Click);
            // 
            // btnWaterMarkOn
            // 
            this.btnWaterMarkOn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnWaterMarkOn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnWaterMarkOn.Location = new System.Drawing.Point(119, 71);
            this.btnWaterMarkOn.Margin = new System.Windows.Forms.Padding(2);
            this.btnWaterMarkOn.Name = "btnWaterMarkOn";
            this.btnWaterMarkOn.Size = new System.Drawing.Size(34, 19);
            this.btnWaterMarkOn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnWaterMarkOn.TabIndex = 88;
            this.btnWaterMarkOn.Text = "ON";
            this.btnWaterMarkOn.Click += new System.EventHandler(this.btnAdvWaterMarkOn_Click);
            // 
            // cbxWaterMark
            // 
            this.cbxWaterMark.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.docVersionConfigBindingSource, "Print_Watermark", true));
            this.cbxWaterMark.DisplayMember = "Text";
            this.cbxWaterMark.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxWaterMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxWaterMark.FormattingEnabled = true;
            this.cbxWaterMark.ItemHeight = 14;
            this.cbxWaterMark.Location = new System.Drawing.Point(198, 71);
            this.cbxWaterMark.Margin = new System.Windows.Forms.Padding(2);
            this.cbxWaterMark.Name = "cbxWaterMark";
            this.cbxWaterMark.Size = new System.Drawing.Size(138, 20);
            this.cbxWaterMark.TabIndex = 87;
            this.cbxWaterMark.Visible = false;
            this.cbxWaterMark.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxWaterMark.WatermarkText = "select watermark option";
            // 
            // lblChgBars
            // 
            this.lblChgBars.BackColor = System.Drawing.Color.Transparent;
            this.lblChgBars.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblChgBars.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChgBars.Location = new System.Drawing.Point(26, 45);
            this.lblChgBars.Margin = new System.Windows.Forms.Padding(2);
            this.lblChgBars.Name = "lblChgBars";
            this.lblChgBars.Size = new System.Drawing.Size(86, 19);
            this.lblChgBars.TabIndex = 85;
            this.lblChgBars.Text = "Change Bars";
            this.lblChgBars.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // btnChgBarOn
            // 
            this.btnChgBarOn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnChgBarOn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnChgBarOn.Location = new System.Drawing.Point(119, 45);
            this.btnChgBarOn.Margin = new System.Windows.Forms.Padding(2);
            this.btnChgBarOn.Name = "btnChgBarOn";
            this.btnChgBarOn.Size = new System.Drawing.Size(34, 19);
            this.btnChgBarOn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnChgBarOn.TabIndex = 84;
            this.btnChgBarOn.Text = "ON";
            this.btnChgBarOn.Click += new System.EventHandler(this.btnAvChgBarOn_Click);
            // 
            // tbSettings
            // 
            this.tbSettings.AttachedControl = this.tabControlPanel1;
            this.tbSettings.Name = "tbSettings";
            this.tbSettings.Text = "Settings";
            // 
            // btnCreatePDF
            // 
            this.btnCreatePDF.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCreatePDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreatePDF.BackColor = System.Drawing.SystemColors.Control;
            this.btnCreatePDF.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCreatePDF.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreatePDF.Location = new System.Drawing.Point(2, 314);
            this.btnCreatePDF.Margin = new System.Windows.Forms.Padding(2);
            this.btnCreatePDF.Name = "btnCreatePDF";
            this.btnCreatePDF.Size = new System.Drawing.Size(113, 37);
            this.btnCreatePDF.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCreatePDF.TabIndex = 1;
            this.btnCreatePDF.Text = "Create PDF";
            this.btnCreatePDF.Click += new System.EventHandler(this.btnCreatePDF_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(513, 314);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(102, 37);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbxDebug
            // 
            this.cbxDebug.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cbxDebug.AutoSize = true;
            this.cbxDebug.BackColor = System.Drawing.Color.Transparent;
            this.cbxDebug.Checked = true;
            this.cbxDebug.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxDebug.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.docVersionConfigBindingSource, "Print_AlwaysOverwritePDF", true));
            this.cbxDebug.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxDebug.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxDebug.Location = new System.Drawing.Point(3, 289);
            this.cbxDebug.Margin = new System.Windows.Forms.Padding(2);
            this.cbxDebug.Name = "cbxDebug";
            this.cbxDebug.Size = new System.Drawing.Size(115, 19);
            this.cbxDebug.TabIndex = 98;
            this.cbxDebug.Text = "Compare PDF";
            this.cbxDebug.UseVisualStyleBackColor = false;
            // 
            // cbxOrPgBrk
            // 
            this.cbxOrPgBrk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cbxOrPgBrk.AutoSize = true;
            this.cbxOrPgBrk.BackColor = System.Drawing.Color.Transparent;
            this.cbxOrPgBrk.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.docVersionConfigBindingSource, "Print_AlwaysOverwritePDF", true));
            this.cbxOrPgBrk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxOrPgBrk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxOrPgBrk.Location = new System.Drawing.Point(422, 289);
            this.cbxOrPgBrk.Margin = new System.Windows.Forms.Padding(2);
            this.cbxOrPgBrk.Name = "cbxOrPgBrk";
            this.cbxOrPgBrk.Size = new System.Drawing.Size(191, 19);
            this.cbxOrPgBrk.TabIndex = 99;
            this.cbxOrPgBrk.Text = "Use Original Page Breaks";
            this.cbxOrPgBrk.UseVisualStyleBackColor = false;
            // 
            // superTooltip1
            // 
            this.superTooltip1.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray);
            this.superTooltip1.LicenseKey = "<license-key>";
            // 
            // cbxBlankPgsForDuplex
            // 
            this.cbxBlankPgsForDuplex.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cbxBlankPgsForDuplex.AutoSize = true;
            this.cbxBlankPgsForDuplex.BackColor = System.Drawing.Color.Transparent;
            this.cbxBlankPgsForDuplex.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.docVersionConfigBindingSource, "Print_AlwaysOverwritePDF", true));
            this.cbxBlankPgsForDuplex.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxBlankPgsForDuplex.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxBlankPgsForDuplex.Location = new System.Drawing.Point(138, 340);
            this.cbxBlankPgsForDuplex.Margin = new System.Windows.Forms.Padding(2);
            this.cbxBlankPgsForDuplex.Name = "cbxBlankPgsForDuplex";
            this.cbxBlankPgsForDuplex.Size = new System.Drawing.Size(262, 19);
            this.cbxBlankPgsForDuplex.TabIndex = 101;
            this.cbxBlankPgsForDuplex.Text = "Add Blank Pages For Duplex Printing\r\n";
            this.cbxBlankPgsForDuplex.UseVisualStyleBackColor = false;
            // 
            // cbxGeneratePlacekeeper
            // 
            this.cbxGeneratePlacekeeper.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cbxGeneratePlacekeeper.AutoSize = true;
            this.cbxGeneratePlacekeeper.BackColor = System.Drawing.Color.Transparent;
            this.cbxGeneratePlacekeeper.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxGeneratePlacekeeper.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxGeneratePlacekeeper.Location = new System.Drawing.Point(138, 289);
            this.cbxGeneratePlacekeeper.Margin = new System.Windows.Forms.Padding(2);
            this.cbxGeneratePlacekeeper.Name = "cbxGeneratePlacekeeper";
            this.cbxGeneratePlacekeeper.Size = new System.Drawing.Size(169, 19);
            this.cbxGeneratePlacekeeper.TabIndex = 101;
            this.cbxGeneratePlacekeeper.Text = "Generate Placekeeper";
            this.cbxGeneratePlacekeeper.UseVisualStyleBackColor = false;
            // 
            // cbxPDFLinks
            // 
            this.cbxPDFLinks.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cbxPDFLinks.AutoSize = true;
            this.cbxPDFLinks.BackColor = System.Drawing.Color.Transparent;
            this.cbxPDFLinks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxPDFLinks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxPDFLinks.Location = new System.Drawing.Point(138, 323);
            this.cbxPDFLinks.Margin = new System.Windows.Forms.Padding(2);
            this.cbxPDFLinks.Name = "cbxPDFLinks";
            this.cbxPDFLinks.Size = new System.Drawing.Size(91, 19);
            this.cbxPDFLinks.TabIndex = 101;
            this.cbxPDFLinks.Text = "PDF Links";
            this.cbxPDFLinks.UseVisualStyleBackColor = false;
            // 
            // cbxRemoveManualPageBreaks
            // 
            this.cbxRemoveManualPageBreaks.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cbxRemoveManualPageBreaks.AutoSize = true;
            this.cbxRemoveManualPageBreaks.BackColor = System.Drawing.Color.Transparent;
            this.cbxRemoveManualPageBreaks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxRemoveManualPageBreaks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxRemoveManualPageBreaks.Location = new System.Drawing.Point(138, 306);
            this.cbxRemoveManualPageBreaks.Margin = new System.Windows.Forms.Padding(2);
            this.cbxRemoveManualPageBreaks.Name = "cbxRemoveManualPageBreaks";
            this.cbxRemoveManualPageBreaks.Size = new System.Drawing.Size(370, 19);
            this.cbxRemoveManualPageBreaks.TabIndex = 101;
            this.cbxRemoveManualPageBreaks.Text = "Remove Trailing Hard Returns && Manual Page Breaks";
            this.cbxRemoveManualPageBreaks.UseVisualStyleBackColor = false;
            // 
            // cbxGenerateConActSum
            // 
            this.cbxGenerateConActSum.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cbxGenerateConActSum.AutoSize = true;
            this.cbxGenerateConActSum.BackColor = System.Drawing.Color.Transparent;
            this.cbxGenerateConActSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxGenerateConActSum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxGenerateConActSum.Location = new System.Drawing.Point(243, 309);
            this.cbxGenerateConActSum.Margin = new System.Windows.Forms.Padding(2);
            this.cbxGenerateConActSum.Name = "cbxGenerateConActSum";
            this.cbxGenerateConActSum.Size = new System.Drawing.Size(260, 19);
            this.cbxGenerateConActSum.TabIndex = 102;
            this.cbxGenerateConActSum.Text = "Generate Contiuous Action Summary";
            this.cbxGenerateConActSum.UseVisualStyleBackColor = false;
            this.cbxGenerateConActSum.Visible = false;
            // 
            // DlgPrintProcedure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(617, 359);
            this.Controls.Add(this.cbxGenerateConActSum);
            this.Controls.Add(this.cbxGeneratePlacekeeper);
            this.Controls.Add(this.cbxPDFLinks);
            this.Controls.Add(this.cbxRemoveManualPageBreaks);
            this.Controls.Add(this.cbxBlankPgsForDuplex);
            this.Controls.Add(this.cbxOrPgBrk);
            this.Controls.Add(this.cbxDebug);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreatePDF);
            this.Controls.Add(this.tabControl1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPrintProcedure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create PDF";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgPrintProcedure_FormClosed);
            this.Load += new System.EventHandler(this.DlgPrintProcedure_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel3.PerformLayout();
            this.gpnlDebug.ResumeLayout(false);
            this.gpnlDebug.PerformLayout();
            this.grpDateSelector.ResumeLayout(false);
            this.grpDateSelector.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.docVersionConfigBindingSource)).EndInit();
            this.tabControlPanel2.ResumeLayout(false);
            this.ppGpbxCBType.ResumeLayout(false);
            this.ppGpbxCBType.PerformLayout();
            this.ppGpbxUserSpecCB.ResumeLayout(false);
            this.ppGpbxUserSpecCB.PerformLayout();
            this.ppGpbxUserSpecTxt.ResumeLayout(false);
            this.ppGpbxUserSpecTxt.PerformLayout();
            this.tabControlPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.ButtonX btnCreatePDF;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        /// <summary>
        /// Its Visible flag is what the change bar ON and OFF handlers switch.
        /// </summary>
        private DevComponents.DotNetBar.TabItem tbChangeBars;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tbGeneral;
        private DevComponents.DotNetBar.LabelX lblPDFLoc;
        private System.Windows.Forms.FolderBrowserDialog DlgBrowseFolder;
        private DevComponents.DotNetBar.Controls.TextBoxX txbRevNum;
        private DevComponents.DotNetBar.LabelX lblReviewDate;
        private DevComponents.DotNetBar.LabelX lblRevDate;
        private DevComponents.DotNetBar.LabelX lblRevNum;
        private DevComponents.DotNetBar.Controls.TextBoxX txbPDFName;
        private DevComponents.DotNetBar.LabelX lblPDFFileName;
        private System.Windows.Forms.CheckBox cbxOverwritePDF2;
        private System.Windows.Forms.CheckBox cbxOpenAfterCreate2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.ButtonX btnWaterMarkOff;
        private DevComponents.DotNetBar.ButtonX btnChgBarOff;
        private DevComponents.DotNetBar.ButtonX btnDuplxOff;
        private DevComponents.DotNetBar.LabelX lblAutoDuplexing;
        private DevComponents.DotNetBar.ButtonX btnDuplxOn;
        private DevComponents.DotNetBar.ButtonX btnWaterMarkOn;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxWaterMark;
        private DevComponents.DotNetBar.LabelX lblChgBars;
        private DevComponents.DotNetBar.ButtonX btnChgBarOn;
        private DevComponents.DotNetBar.TabItem tbSettings;
        private DevComponents.DotNetBar.Controls.GroupPanel ppGpbxUserSpecCB;
        private DevComponents.DotNetBar.Controls.GroupPanel ppGpbxUserSpecTxt;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.RichTextBox ppTxbxChangeBarUserMsgTwo;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.RichTextBox ppTxbxChangeBarUserMsgOne;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ppCmbxChgBarPos;
        private System.Windows.Forms.Label label12;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ppCmbxChgBarTxtType;
        private System.Windows.Forms.BindingSource docVersionConfigBindingSource;
        private DevComponents.DotNetBar.Controls.TextBoxX txbPDFLocation;
        /// <summary>
        /// Starts checked in the designer. SetCompareVisibility then sets it from the debug mode.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxDebug;
        private DevComponents.DotNetBar.Controls.TextBoxX txbRevDate;
        private DevComponents.DotNetBar.Controls.TextBoxX txbReviewDate;
        private DevComponents.DotNetBar.LabelX lblWatermarkS;
        private DevComponents.DotNetBar.Controls.GroupPanel ppGpbxCBType;
        private System.Windows.Forms.RadioButton rbCustom;
        private System.Windows.Forms.RadioButton rbFormatDefault;
        private DevComponents.Editors.DateTimeAdv.MonthCalendarAdv calDateSelector;
        private DevComponents.DotNetBar.Controls.GroupPanel grpDateSelector;
        private System.Windows.Forms.Label label13;
        private DevComponents.DotNetBar.Controls.GroupPanel gpnlDebug;
        private System.Windows.Forms.CheckBox cbxDebugText;
        private System.Windows.Forms.CheckBox cbxDebugPagination;
        private System.Windows.Forms.CheckBox cbxOrPgBrk;
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private DevComponents.DotNetBar.LabelX lblMultiunitPdfLocation;
        /// <summary>
        /// Hidden until SelectedSlave is set to a value above -1.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxMultiunitPdfLocation;
        private DevComponents.Editors.ComboItem muLocNone;
        private DevComponents.Editors.ComboItem muLocName;
        private DevComponents.Editors.ComboItem muLocNumber;
        private DevComponents.Editors.ComboItem muLocText;
        private DevComponents.Editors.ComboItem muLocID;
        /// <summary>
        /// Shown only while CreatePDFs runs.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ProgressBarX pbPDFsStatus;
        /// <summary>
        /// Read for every status form, and the MyProcedure setter can check it.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxBlankPgsForDuplex;
        private System.Windows.Forms.CheckBox cbxGeneratePlacekeeper;
        private System.Windows.Forms.CheckBox cbxPDFLinks;
        private System.Windows.Forms.CheckBox cbxRemoveManualPageBreaks;
        private DevComponents.DotNetBar.ButtonX btnPdfLocation;
        private System.Windows.Forms.CheckBox cbxGenerateConActSum;
        #endregion
    }
}
