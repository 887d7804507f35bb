/*
 * Main ribbon window of the WELDAZA application, holding the procedure tree, the tab control of
 * open procedures, and the info and tools panels. The parameterless constructor does several
 * things in order: it upgrades user settings, picks a database connection name, and checks the
 * database's formats and change-manager version. It then clears saved windows and the recent-items
 * list if the database differs from the last one used, names a weekly error log, runs any /UF
 * command-line switches, and roots the tree at folder 1. The second constructor builds a child
 * window for one document version, reusing the parent's session and limiting search to that
 * version's folder. SetupFolder wires tree, tab, history, search and report events to this form's
 * handlers, and the SelectedStepTabPanel and SelectedDVI setters keep the selected version, cached
 * RO data, search and reports matched to the active step tab.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using System.Drawing;
using DevComponents.DotNetBar;
using System.IO;
using System.Diagnostics;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using Jaldalin.Print.Library;
using WELDAZA.CSLA.Library;
using System.Threading;
namespace WELDAZA
{
    public partial class frmWELDAZA : Office2007RibbonForm
    {
        private bool _panelExpandedChanging = false;
        /// <summary>
        /// Backing field for SelectedDVI; a change to a different version also clears
        /// _SelectedROFst so RO data is reloaded for the new version.
        /// </summary>
        private DocVersionInfo _SelectedDVI = null;
        private StepTabPanel _SelectedStepTabPanel = null;
        public FindReplace dlgFindReplace = null;
        public ObvolorSpellCheck SpellChecker = null;
        private int securityRole;
        /// <summary>
        /// Captured in SetupFolder from the annotations panel title before any code changes it, so
        /// the original title colour can be recovered later.
        /// </summary>
        private Color _CommentTitleBckColor;
        private DocVersionInfo _MyDocVersion = null;
        /// <summary>
        /// Baseline subtracted from the session's content-change counter in RefreshLastChange to
        /// give the "Last Change" figure.
        /// </summary>
        private long _LastContentChange;
        /// <summary>
        /// Set to false when the tree raises UnPauseRefresh; the tree's PauseRefresh event does not
        /// set it.
        /// </summary>
        private bool _PauseRefresh = false;
        private bool _SkipRefresh = false;
        private bool _RefreshTimerActive = false;
        private TabItemsToClose _MyCloseTabList = new TabItemsToClose();
        /// <summary>
        /// Lazily filled by the SelectedROFst getter from the first association of SelectedDVI, and
        /// reset to null whenever SelectedDVI changes to another version.
        /// </summary>
        private ROFstInfo _SelectedROFst;
        private bool _DisablePing = false;
        private WindowsFormsSynchronizationContext mUIContext = new WindowsFormsSynchronizationContext();
        frmWELDAZA _MyParent;
        public UserInfo MyUserInfo = null;
        /// <summary>
        /// Created with an initial count of 1 and a maximum of 1, so at most one caller can hold it
        /// at a time.
        /// </summary>
        public Semaphore MySemaphore = new Semaphore(1, 1);
        private static string _ErrorLogFileName;
        private System.Windows.Forms.Timer _RefreshTimer;
        private SessionInfo _MySessionInfo;
        private Dictionary<int, frmWELDAZA> _EnhancedForms = null;
        /// <summary>
        /// Flags are OR-ed together, so all eight scrunching rules listed here are on by default.
        /// </summary>
        private TableScrunching _DefaultScrunchingRules = TableScrunching.CombineBullets | TableScrunching.CombineNumericColumns | TableScrunching.MergeCellImages | TableScrunching.RemoveBlankLines | TableScrunching.RemoveBlankRows | TableScrunching.RemoveCommonTextToTop | TableScrunching.RemoveSuperfluousColumns | TableScrunching.SetColumnsToTextWidth;
        bool ProcessingPaste = false;
        private bool _RunNext = false;
        private bool _ExpandingTree = false;
        private ItemInfo _CurrentItem = null;
        StepRTB _LastStepRTB = null;
        System.Threading.Timer MyActivityTimer;

        private System.Threading.Timer MyRefreshTimer;
        private ButtonItem btnManageSecurity;
        private ButtonItem btnResetSecurity;
        private ButtonItem btnAdministrativeTools;

        public VersionWindowList MyVersionWindowList;
        public ContentInfo ci1;
        public ContentInfo ci2;
        public ContentInfo ci3;
        public System.Windows.Forms.Timer tmrCloseTabItems;
        private string proxyUser;
        private MostRecentItemList _MyMRIList;
        private System.ComponentModel.IContainer components = null;

        private RibbonControl ribbonControl1;
        private Office2007StartButton office2007StartButton1;
        private ItemContainer itemContainer1;
        private ItemContainer itemContainer2;
        private ItemContainer itemContainer3;
        private ButtonItem btnNew;
        private ButtonItem btnOpen;
        private ButtonItem btnPrepare;
        private ButtonItem btnPrint;
        private ItemContainer icRecentDocs;
        private LabelItem labelItem8;
        private ItemContainer itemContainer5;
        private ButtonItem btnOptions;
        private ButtonItem btnExit;
        private QatCustomizeItem qatCustomizeItem1;
        private Bar bottomBar;
        private ProgressBarItem bottomProgBar;
        private ExpandablePanel epAnnotations;
        private ExpandablePanel epProcedures;
        private ExpandablePanel infoPanel;
        private obvolorTreeView tv;
        private ExpandableSplitter expandableSplitter1;
        private ExpandableSplitter expandableSplitter2;
        private ExpandableSplitter expandableSplitter3;
        private DevComponents.DotNetBar.TabControl infoTabs;
        private TabControlPanel infotabControlPanelTags;
        private TabItem infotabTags;
        private PanelEx panelEx1;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxX1;
        private CheckedListBox checkedListBox1;
        private LabelItem labelItem9;
        private LabelItem labelItem10;
        private LabelItem labelItem11;
        private SuperTooltip superTooltip1;
        private BindingSource itemAnnotationsBindingSource;
        private System.Windows.Forms.CheckBox checkBox1;
        private GalleryGroup Common;
        private GalleryGroup Math;
        private GalleryGroup Misc;
        private GalleryGroup galleryGroup1;
        private GalleryGroup galleryGroup2;
        private GalleryGroup galleryGroup3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        private NavigationPanePanel navigationPanePanel2;
        private TabControlPanel infotabControlPanelRO;
        private TabItem infotabRO;
        private TabControlPanel infotabControlPanelTransitions;
        private TabItem infotabTransition;
        private DisplayTabControl tc;
        private DisplayTransition displayTransition;
        private DisplayRO displayRO;
        private System.Windows.Forms.ToolTip toolTip1;
        private ButtonX btnAnnoDetailsPushPin;
        private ButtonItem buttonItem1;
        private System.Windows.Forms.Timer tmrTreeView;
        private System.Windows.Forms.Timer tmrAutomatic;
        private AnnotationDetails ctrlAnnotationDetails;
        private ButtonItem btnHelp;
        private ButtonItem btnHelpManual;
        private ButtonItem btnHelpAbout;
        private ButtonItem btnHelpVWeb;
        private ButtonItem btnAdmin;
        private ExpandablePanel toolsPanel;
        private DevComponents.DotNetBar.TabControl toolsTabs;
        private TabControlPanel annotationSearch;
        private TabItem toolstabResults;
        private TabControlPanel tabControlPanel2;
        private PanelEx panelEx3;
        private TabItem toolsTabBookMarks;
        private ExpandableSplitter expandableSplitter4;
        private TabControlPanel tabControlPanelLD;
        private DisplayLibDocs displayLibDocs;
        private TabItem tabItemLibDocs;
        private DisplayTags displayTags;
        private DisplaySearch displaySearch1;
        private LabelItem lblEditView;
        private ButtonItem btnItemInfo;
        private ButtonItem btnFixMSWord;
        private DisplayBookMarks displayBookMarks;
        private ButtonItem btnShortCuts;
        private LabelItem lblItemID;
        private System.Windows.Forms.ComboBox cmbFont;
        private LabelItem lblResolution;
        private LabelItem lblUser;
        private LabelItem lblLastChange;
        private System.Windows.Forms.TextBox txtSearch;
        private ButtonItem btnStepRTF;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnPrint1;
        private System.Windows.Forms.CheckBox cbScrunch;
        private System.Windows.Forms.Button btnNext;
        private ButtonItem btnEditItem;
        private TabControlPanel tabControlPanel1;
        private TabItem infotabHistory;
        private DisplayHistory displayHistory;
        private ButtonItem btnUpdateFormats;
        private FolderBrowserDialog fbd;
        private TabControlPanel tcpApplicability;
        private TabItem infotabApplicability;
        private DisplayApplicability displayApplicability;
        private TabControlPanel tcpFoldoutMaint;
        private TabItem infotabFoldoutMaint;
        private DisplayFoldoutMaint displayFoldoutMaint;
        private ButtonItem btnSendErrorLog;
        private TabControlPanel tabControlPanel3;
        private TabItem toosTabReports;
        private DisplayReports displayReports;

        public DocVersionInfo SelectedDVI
        {
            get { return _SelectedDVI; }
            set
            {
                // Only a different version clears the cached RO data, but search and reports below
                // are re-initiated on every assignment, including re-assigning the same version.
                if (_SelectedDVI != value)
                {
                    _SelectedDVI = value;
                    _SelectedROFst = null;
                }
                // InitiateSearch uses SelectedDVI to determine which database to search
                // if SelectedDVI is not returning the proper database, then InitiateSearch 
                // may not be searching the desired database - so the InitiateSearch after the
                // setting of SelectedDVI .... 
                InitiateSearch(false);
                // Reports are refreshed right after search with the same false flag, so both
                // follow the newly selected version.
                InitiateDisplayReports(false);
            }
        }
        /// <summary>
        /// Loads on first read: if nothing is cached and a version is selected, it takes the RO
        /// data of that version's first association; with no selected version it just returns the
        /// cached value.
        /// </summary>
        public ROFstInfo SelectedROFst
        {
            get
            {
                if (_SelectedROFst == null && SelectedDVI != null)
                {
                    // Nothing is cached on this path, so every later read repeats the message
                    // until the version gains an association.
                    if (SelectedDVI.DocVersionAssociationCount <= 0)
                    {
                        MessageBox.Show("There is no Referenced Object (RO) data for this procedure set. Use the Properties for the set to define the RO data.");
                        return null;
                    }
                    _SelectedROFst = SelectedDVI.DocVersionAssociations[0].MyROFst;
                }
                return _SelectedROFst;
            }
            // A value set here survives only until SelectedDVI changes to another version, which
            // nulls it.
            set { _SelectedROFst = value; }
        }
        /// <summary>
        /// Selecting a panel makes its procedure's document version current and connects the
        /// panel's ribbon requests to this form; clearing it falls back to the selected tab's
        /// version.
        /// </summary>
        public StepTabPanel SelectedStepTabPanel
        {
            get { return _SelectedStepTabPanel; }
            set
            {
                _SelectedStepTabPanel = value;

                if (value == null)
                {
                    // dlgFindReplace is created in SetupFolder, so that call must have run before
                    // this setter is given null.
                    dlgFindReplace.Visible = false;

                    // With no step panel, a tab that still shows an item keeps its version
                    // selected; otherwise no version is selected and search and reports follow
                    // that change.
                    if (tc.SelectedDisplayTabItem != null && tc.SelectedDisplayTabItem.MyItemInfo != null)
                        SelectedDVI = tc.SelectedDisplayTabItem.MyItemInfo.MyDocVersion;
                    else
                        SelectedDVI = null;
                }
                else
                {
                    StepPanel sp = value.MyStepPanel;
                    ItemInfo procItemInfo = sp.MyProcedureItemInfo;
                    ProcedureInfo myProcedure = procItemInfo.MyProcedure;

                    SelectedDVI = myProcedure.MyDocVersion;
                    // Each handler is removed before it is added, so selecting the same panel
                    // again leaves one subscription rather than a growing list that would fire the
                    // handler several times per request.
                    _SelectedStepTabPanel.MyStepTabRibbon.PrintRequest -= new StepTabRibbonEvent(MyStepTabRibbon_PrintRequest);
                    _SelectedStepTabPanel.MyStepTabRibbon.PrintRequest += new StepTabRibbonEvent(MyStepTabRibbon_PrintRequest);
                    // The ribbon reports progress through the form's shared bottom progress bar.
                    _SelectedStepTabPanel.MyStepTabRibbon.ProgressBar = bottomProgBar;
                    _SelectedStepTabPanel.MyStepTabRibbon.ContActionSummaryRequest -= new StepTabRibbonEvent(MyStepTabRibbon_ContActionSummaryRequest);
                    _SelectedStepTabPanel.MyStepTabRibbon.ContActionSummaryRequest += new StepTabRibbonEvent(MyStepTabRibbon_ContActionSummaryRequest);
                    _SelectedStepTabPanel.MyStepTabRibbon.AddProcToDVInTree -= new StepTabRibbonEvent(MyStepTabRibbon_AddProcToDocVersionInTree);
                    _SelectedStepTabPanel.MyStepTabRibbon.AddProcToDVInTree += new StepTabRibbonEvent(MyStepTabRibbon_AddProcToDocVersionInTree);
                }
            }
        }

        /// <summary>
        /// Builds a continuous action summary PDF for a procedure without showing the print dialog,
        /// using the procedure's selected slave for the run.
        /// </summary>
        private void MyStepTabRibbon_ContActionSummaryRequest(object sender, StepTabRibbonEventArgs args)
        {
            DialogResult y = DialogResult.Yes;
            ProcedureInfo tmpProc = null;
            
            if (_CurrentItem != null)
                tmpProc = _CurrentItem.MyProcedure;

            ProcedureInfo myProcedure = args.Proc as ProcedureInfo;

            // The current item's procedure wins whenever it exists and the event gives none or a
            // different one; e.g. event ItemID 10 with current procedure ItemID 12 prints
            // procedure 12.
            if (tmpProc != null && (myProcedure == null || myProcedure.ItemID != tmpProc.ItemID))
                myProcedure = tmpProc;
            if (myProcedure == null) return;
            // The version-level SelectedSlave is set only for the duration of the PDF run and is
            // set back to 0 at the end.
            myProcedure.MyDocVersion.DocVersionConfig.SelectedSlave = myProcedure.ProcedureConfig.SelectedSlave;
            DlgPrintProcedure dlg = new DlgPrintProcedure(myProcedure);
            // A stored slave of 0 is passed to the dialog as -1, while any other value, e.g. 3, is
            // passed unchanged.
            dlg.SelectedSlave = myProcedure.ProcedureConfig.SelectedSlave == 0 ? -1 : myProcedure.ProcedureConfig.SelectedSlave;
            dlg.MySessionInfo = MySessionInfo;
            dlg.Automatic = true;
            dlg.CreateContinuousActionSummary = true; // Always
            // y is set to Yes above, so the PDF opens once it is created.
            dlg.OpenAfterCreate = (y == DialogResult.Yes);
            dlg.Prefix = "CASTMP_"; // Always
            dlg.SetupForProcedure();
            dlg.CreatePDF(); 
            myProcedure.MyDocVersion.DocVersionConfig.SelectedSlave = 0;
        }

        /// <summary>
        /// Set by the child-window constructor, which reads the session from it; on the main window
        /// nothing shown sets it.
        /// </summary>
        public frmWELDAZA MyParent
        {
            get { return _MyParent; }
            set { _MyParent = value; }
        }

        public DocVersionInfo MyDocVersion
        {
            get { return _MyDocVersion; }
            set { _MyDocVersion = value; }
        }          // DocVersion to use for this form

        // This constructor is for Child Windows
        public frmWELDAZA(frmWELDAZA myParent, DocVersionInfo myDocVersion)
        {
            // MyParent and MyDocVersion are set before InitializeComponent and SetupFolder,
            // because SetupFolder needs the version's FolderID and the parent must be non-null for
            // its session to be read.
            MyParent = myParent;
            MyDocVersion = myDocVersion;
            InitializeComponent();
            SetupFolder(MyDocVersion.FolderID);
            tc.MySessionInfo = MyParent.MySessionInfo;
            displaySearch1.TopFolderID = myDocVersion.FolderID;
            // Assigning SelectedDVI also starts search and report setup for this version, so
            // displaySearch1's top folder is set first.
            SelectedDVI = myDocVersion;
            tc.VersionID = myDocVersion.VersionID;
        }

        /// <summary>
        /// Opening and refreshing are passed straight to the tab control, letting other windows
        /// drive this form's tabs.
        /// </summary>
        public void OpenItem(ItemInfo myItemInfo)
        {
            tc.OpenItem(myItemInfo);
        }
        public void RefreshItem(ItemInfo myItemInfo)
        {
            tc.RefreshItem(myItemInfo);
        }

        /// <summary>
        /// Main-window constructor; any exception thrown by the database checks below ends
        /// construction before the tree is set up.
        /// </summary>
        public frmWELDAZA()
        {
            try
            {
                // The upgrade runs only while the UpdateSettings flag is true, and the flag is
                // cleared and saved right after, so settings carried from an earlier install are
                // copied once.
                if (Properties.Settings.Default.UpdateSettings)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpdateSettings = false;
                    Properties.Settings.Default.Save();
                }
            }
            catch (Exception exp)
            {
                _MyLog.Error(exp.GetType().Name + " - " +exp.InnerException, exp);
                // Only this failure is handled further; any other exception is logged and
                // construction continues.
                if (exp.Message.StartsWith("Configuration system failed to initialize"))
                {
                    string s = exp.InnerException.Message;
                    // The config file path is taken from the inner message: text after the first
                    // "(" up to the end of "user.config", where 11 is that name's length so the
                    // cut lands right after it.
                    s=s.Substring(s.IndexOf("(") + 1);
                    s=s.Substring(0, s.IndexOf("user.config") + 11);
                    FileInfo f=new FileInfo(s);
                    f.Delete();
                    MessageBox.Show("Config file was corrupt, it has been deleted.\r\nTry Again",
                                    "Corrupt config file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The process ends here, so the user restarts with a fresh config file.
                    Process.GetCurrentProcess().Kill();
                }
            }

            // Word processes are killed only when this is the sole running process with this name,
            // so a second copy does not close Word documents used by the first.
            if (System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length == 1)
                Jaldalin.MSWord.WordDoc.KillWordApps(); // Kill and Word.exe processes if only we are running
            TmpFile.RemoveAllTmps(); // This is done at Main, but just in case - do it again
            
            // default to the LOCAL connection, then override if a debug mode override has been used
            WELDAZA.CSLA.Library.Database.ConnectionName = "WELDAZA_LOCAL";

            // Certain machine or user names switch to their own debug or demo connection depending
            // on debug mode; every other machine keeps the local connection set above.
            if (ObvolorSettings.DebugMode)
            {
                if (Environment.MachineName == "DEVA-PC")
                    WELDAZA.CSLA.Library.Database.ConnectionName = "WELDAZA_DEVA_DEBUG";
                else if (Environment.MachineName == "WINDOWS7-DEVA")
                    WELDAZA.CSLA.Library.Database.ConnectionName = "WELDAZA_DEVA_DEBUG";
                else if (Environment.UserName.ToUpper() == "DEVB")
                    WELDAZA.CSLA.Library.Database.ConnectionName = "WELDAZA_DEVB_DEBUG";
            }
            else
            {
                if (Environment.MachineName == "DEVA-PC")
                    WELDAZA.CSLA.Library.Database.ConnectionName = "WELDAZA_DEVA_DEMO";
                else if (Environment.MachineName == "WINDOWS7-DEVA")
                    WELDAZA.CSLA.Library.Database.ConnectionName = "WELDAZA_DEVA_DEMO";
                else if (Environment.UserName.ToUpper() == "DEVB")
                    WELDAZA.CSLA.Library.Database.ConnectionName = "WELDAZA_DEVB_DEMO";
            }
            // Controls are created here; the progress bar, font combo and search panel used below
            // exist only after this call.
            InitializeComponent();

            bottomProgBar.ValueChanged += new EventHandler(bottomProgBar_ValueChanged);
            // Debug mode sets the Word-to-PDF debug status to 1 with a red override colour;
            // otherwise the status is 0 with a transparent colour.
            if (ObvolorSettings.DebugMode)
            {
                MSWordToPDF.DebugStatus = 1;
                MSWordToPDF.OverrideColor = Color.Red;
            }
            else
            {
                MSWordToPDF.DebugStatus = 0;
                MSWordToPDF.OverrideColor = Color.Transparent;
            }
            MSWordToPDF.FormForPlotGraphics = this;

            // The saved SystemColor setting is cast directly to the ribbon colour-scheme
            // enumeration.
            RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable((DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme)WELDAZA.Properties.Settings.Default.SystemColor);

            cmbFont.DataSource = FontFamily.Families;
            cmbFont.DisplayMember = "Name";
            // Index -1 leaves no font selected even though the list is filled.
            cmbFont.SelectedIndex = -1; // Null

            // The command line is split on single spaces; the pieces are checked for /UF switches
            // near the end of this constructor.
            string[] sargs = Environment.CommandLine.Split(' ');
            // A database named through ObvolorSettings overrides the selected database only when
            // one is returned.
            string dbFromArgs = ObvolorSettings.GetDB();
            if (dbFromArgs != null)
                Database.SelectedDatabase = dbFromArgs;

            if (WELDAZA.Properties.Settings.Default["DefaultDB"] != string.Empty)
                Database.LastDatabase = WELDAZA.Properties.Settings.Default.DefaultDB;

            displaySearch1.SetupContextMenu();
            displaySearch1.SearchComplete += new DisplaySearchEvent(displaySearch1_SearchComplete);

            // Do one time Database Check
            if (!FormatInfo.HasLatestChanges())
                throw new Exception("Inconsistent Formats");
            if (!ItemAuditInfo.IsChangeManagerVersion())
                throw new Exception("Inconsistent Data");

            // These may throw exceptions based on database issues.
            if (FormatInfo.PROMSBaseFormat == null)
                throw new Exception("Could not set PROMSBaseFormat");
            
            // Null is treated as an empty string, so two missing names compare equal and cause no
            // reset; any real difference clears saved version windows and the recent list and
            // saves the new database as the default.
            if ((Database.LastDatabase ?? "") != (Database.SelectedDatabase ?? ""))
            {
                // Database has changed or is different, clear windows and MRI
                if (Properties.Settings.Default.VersionWindows != null)
                    Properties.Settings.Default.VersionWindows.Clear();
                Properties.Settings.Default.MRIList = null;
                Properties.Settings.Default.DefaultDB = Database.SelectedDatabase;
                Properties.Settings.Default.Save();
            }

            displayBookMarks.SetupBookMarks();

            // Subtracting the day-of-week number gives the most recent Sunday, e.g. on a Wednesday
            // (3) it goes back three days, so the log name stays the same all week.
            string now = DateTime.Now.AddDays(-((int)DateTime.Now.DayOfWeek)).ToString("yyyyMMdd"); 
            string master = Database.DBServer;

            // The log file name joins the active database and the week's start date, giving each
            // database and week its own error log.
            ChangeLogFileName("LogFileAppender", Database.ActiveDatabase + " " + now + " ErrorLog.txt");
            _MyLog.InfoFormat("\r\nSession Beginning\r\n<===={0}[SQL:{1:yyMM.ddHH}]====== User: {2}/{3} Started {4} ===============>",
                System.Windows.Forms.Application.ProductVersion,
                Database.RevDate, Environment.UserDomainName, Environment.UserName, DateTime.Now.ToString("dddd MMMM d, yyyy h:mm:ss tt"));

            // "/UF=" is tested before bare "/UF" because it also starts with "/UF"; e.g. "/uf=abc"
            // matches after ToUpper and passes "abc" in its original case, while "/UF" alone
            // passes null.
            foreach (string s in sargs)
            {
                if (s.ToUpper().StartsWith("/UF="))
                    UpdateFormats(s.Substring(4));
                else if (s.ToUpper().StartsWith("/UF"))// this one forces the GUI
                    UpdateFormats(null);
            }

            // The main window roots its tree at folder 1, and VersionID 0 for the tab control
            // differs from a child window, which uses its own version's ID.
            SetupFolder(1);
            tc.VersionID = 0;
            tv.PauseRefresh += new obvolorTreeViewSectionInfoEvent(tv_PauseRefresh);
            tv.UnPauseRefresh += new obvolorTreeViewSectionInfoEvent(tv_UnPauseRefresh);
        }

        void displaySearch1_SearchComplete(object sender, DisplaySearchEventArgs args)
        {
            // The search's elapsed time is shown in the progress bar text as a count of seconds.
            ProgBarText = string.Format("{0} Seconds",args.HowLong.TotalSeconds);
        }
        public bool PauseRefresh
        {
            get { return _PauseRefresh; }
            set
            {
                _PauseRefresh = value;
            }
        }

        void tv_UnPauseRefresh(object sender, obvolorTreeSectionInfoEventArgs args)
        {
            PauseRefresh = false;
        }

        void tv_PauseRefresh(object sender, obvolorTreeSectionInfoEventArgs args)
        {
            // maybe there is no need to do anything
        }


        /// <summary>
        /// Shows how many content changes the session has counted since the stored baseline, e.g.
        /// 120 against 100 displays "Last Change: 20".
        /// </summary>
        public void RefreshLastChange()
        {
            lblLastChange.Text = string.Format("Last Change: {0}", MySessionInfo.LastContentChange - LastContentChange);
        }

        public long LastContentChange { get { return _LastContentChange; } set { _LastContentChange = value; } }

        /// <summary>
        /// Adds the given folder as a tree root and subscribes this form to tree, tab and panel
        /// events; each call adds another root node and another set of subscriptions.
        /// </summary>
        private void SetupFolder(int folderID)
        {
            VETreeNode vt = VETreeNode.GetFolder(folderID);
            this.tv.Nodes.Add(vt);
            tv.NodePSI += new obvolorTreeViewPSIEvent(tv_NodePSI);
            tv.NodeSI += new obvolorTreeViewSIEvent(tv_NodeSI);
            tv.NodeOpenProperty += new obvolorTreeViewPropertyEvent(tv_NodeOpenProperty);
            tv.NodeSelect += new obvolorTreeViewEvent(tv_NodeSelect);
            tv.NodeNew += new obvolorTreeViewEvent(tv_NodeNew);
            tv.OpenItem += new obvolorTreeViewItemInfoEvent(tv_OpenItem);
            tv.TabDisplay += new StepPanelTabDisplayEvent(tc_PanelTabDisplay);
            tv.DeleteItemInfo += new obvolorTreeViewItemInfoDeleteEvent(tv_DeleteItemInfo);
            tv.InsertItemInfo += new obvolorTreeViewItemInfoInsertEvent(tv_InsertItemInfo);

            tv.NodeInsert += new obvolorTreeViewEvent(tv_NodeInsert);
            tv.PasteItemInfo += new obvolorTreeViewItemInfoPasteEvent(tv_PasteItemInfo);
            tv.GetChangeId += tv_GetChangeId;
            tv.NodeCopy += new obvolorTreeViewEvent(tv_NodeCopy);
            tv.ClipboardStatus += tv_ClipboardStatus;
            tv.ProgressBar = this.bottomProgBar;
            tc.ItemPaste += new StepPanelItemPastedEvent(tc_ItemPasted);
            tc.PanelTabDisplay += new StepPanelTabDisplayEvent(tc_PanelTabDisplay);
            displayHistory.HistorySelectionChanged += new DisplayHistoryEvent(displayHistory_HistorySelectionChanged);

            _CommentTitleBckColor = epAnnotations.TitleStyle.BackColor1.Color;

            // The annotations panel starts collapsed unless its push-pin is checked, while the
            // info and tools panels always start collapsed.
            if (!btnAnnoDetailsPushPin.Checked) epAnnotations.Expanded = false;
            infoPanel.Expanded = false;
            toolsPanel.Expanded = false;
            displayTags.Visible = false;
            ribbonControl1.ExpandedChanged += new EventHandler(ribbonControl1_ExpandedChanged);

            // add obvolorSpellCheck -- part of spellchecking enhancement - 1 of 2
            dlgFindReplace = new FindReplace();
            // The spell checker is created here next to the find/replace dialog, so both exist
            // once SetupFolder has run.
            SpellChecker = new ObvolorSpellCheck();

            displaySearch1.PrintRequest += new DisplaySearchEvent(displaySearch1_PrintRequest);
            displayHistory.ChronologyPrintRequest += new DisplayHistoryReportEvent(displayHistory_ChronologyPrintRequest);
            displayHistory.SummaryPrintRequest += new DisplayHistoryReportEvent(displayHistory_SummaryPrintRequest);
            displayHistory.AnnotationRestored += new AnnotationRestoredHandler(displayHistory_AnnotationRestored);
            displayReports.PrintRequest += new DisplayReportsEvent(displayReports_PrintRequest);

            this.Activated += new EventHandler(frmWELDAZA_Activated);
            ObvolorSettings.StepTypeToolType = Properties.Settings.Default.StepTypeToolTip;
            displayLibDocs.PrintRequest += new DisplayLibDocEvent(displayLibDocs_PrintRequest);

            // ContentInfo doesn't have an Add Event, so we need to catch Change so we can update the last changed reference
            ContentInfo.InfoChanged += new ContentInfoEvent(RefreshDisplayHistory);
            // These events are raised through the type rather than an instance, so every form that
            // runs SetupFolder adds its own handler and refreshes its history on content,
            // annotation, restore and delete changes.
            AnnotationInfo.InfoChanged +=new AnnotationInfoEvent(RefreshDisplayHistory);
            ItemInfo.InfoRestored += new ItemInfoEvent(RefreshDisplayHistory);
            ItemInfo.ItemDeleted += new ItemInfoEvent(RefreshDisplayHistory);

            // Tree context-menu actions for printing, approval, reports, export/import, PDF
            // viewing and change-bar dates are routed to handlers on this form.
            tv.PrintProcedure += new obvolorTreeViewEvent(tv_PrintProcedure);
            tv.PrintAllProcedures += new obvolorTreeViewEvent(tv_PrintAllProcedures);
            tv.ApproveProcedure += new obvolorTreeViewEvent(tv_ApproveProcedure);
            tv.ApproveAllProcedures += new obvolorTreeViewEvent(tv_ApproveAllProcedures);
            tv.ApproveSomeProcedures += new obvolorTreeViewEvent(tv_ApproveSomeProcedures);
            tv.ReportAllProceduresInconsistencies += new obvolorTreeViewEvent(tv_ReportAllProceduresInconsistencies);
            tv.RefreshCheckedOutProcedures += new obvolorTreeViewEvent(tv_RefreshCheckedOutProcedures);
            tv.ProcedureCheckedOutTo += new obvolorTreeViewEvent(tv_ProcedureCheckedOutTo);
            tv.ViewPDF += new obvolorTreeViewPdfEvent(tv_ViewPDF);
            displayApplicability.ApplicabilityViewModeChanged += new DisplayApplicability.DisplayApplicabilityEvent(displayApplicability_ApplicabilityViewModeChanged);
            tv.ExportImportProcedureSets += new obvolorTreeViewEvent(tv_ExportImportProcedureSets);
            tv.PrintTransitionReport += new obvolorTreeViewEvent(tv_PrintTransitionReport);
            // Tree progress and completion timing are reported through the Processing and
            // ProcessingComplete handlers.
            tv.ProcessingComplete += new obvolorTreeViewTimeEvent(tv_ProcessingComplete);
            tv.Processing += new obvolorTreeViewStatusEvent(tv_Processing);
            tv.CreateContinuousActionSummary += new obvolorTreeViewEvent(tv_CreateContinuousActionSummary);
            tv.SelectDateToStartChangeBars += new obvolorTreeViewEvent(tv_SelectDateToStartChangeBars);
        }
    }
}
