namespace WELDAZA
{
    partial class frmWELDAZA
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonControl1 = new DevComponents.DotNetBar.RibbonControl();
            this.office2007StartButton1 = new DevComponents.DotNetBar.Office2007StartButton();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.btnNew = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpen = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrepare = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrint = new DevComponents.DotNetBar.ButtonItem();
            this.icRecentDocs = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem8 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.btnOptions = new DevComponents.DotNetBar.ButtonItem();
            this.btnExit = new DevComponents.DotNetBar.ButtonItem();
            this.btnAdmin = new DevComponents.DotNetBar.ButtonItem();
            this.btnUpdateFormats = new DevComponents.DotNetBar.ButtonItem();
            this.btnManageSecurity = new DevComponents.DotNetBar.ButtonItem();
            this.btnResetSecurity = new DevComponents.DotNetBar.ButtonItem();
            this.btnEditItem = new DevComponents.DotNetBar.ButtonItem();
            this.btnSendErrorLog = new DevComponents.DotNetBar.ButtonItem();
            this.btnHelp = new DevComponents.DotNetBar.ButtonItem();
            this.btnShortCuts = new DevComponents.DotNetBar.ButtonItem();
            this.btnHelpAbout = new DevComponents.DotNetBar.ButtonItem();
            this.btnHelpVWeb = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.bottomBar = new DevComponents.DotNetBar.Bar();
            this.bottomProgBar = new DevComponents.DotNetBar.ProgressBarItem();
            this.lblItemID = new DevComponents.DotNetBar.LabelItem();
            this.lblEditView = new DevComponents.DotNetBar.LabelItem();
            this.lblUser = new DevComponents.DotNetBar.LabelItem();
            this.lblLastChange = new DevComponents.DotNetBar.LabelItem();
            this.lblResolution = new DevComponents.DotNetBar.LabelItem();
            this.epProcedures = new DevComponents.DotNetBar.ExpandablePanel();
            this.tv = new Jaldalin.Controls.Library.obvolorTreeView();
            this.cmbFont = new System.Windows.Forms.ComboBox();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.toolsPanel = new DevComponents.DotNetBar.ExpandablePanel();
            this.toolsTabs = new DevComponents.DotNetBar.TabControl();
            this.annotationSearch = new DevComponents.DotNetBar.TabControlPanel();
            this.displaySearch1 = new Jaldalin.Controls.Library.DisplaySearch();
            this.toolstabResults = new DevComponents.DotNetBar.TabItem();
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.displayBookMarks = new Jaldalin.Controls.Library.DisplayBookMarks();
            this.toolsTabBookMarks = new DevComponents.DotNetBar.TabItem();
            this.tabControlPanelLD = new DevComponents.DotNetBar.TabControlPanel();
            this.displayLibDocs = new Jaldalin.Controls.Library.DisplayLibDocs();
            this.tabItemLibDocs = new DevComponents.DotNetBar.TabItem();
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.displayReports = new Jaldalin.Controls.Library.DisplayReports();
            this.toosTabReports = new DevComponents.DotNetBar.TabItem();
            this.expandableSplitter4 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.infoPanel = new DevComponents.DotNetBar.ExpandablePanel();
            this.infoTabs = new DevComponents.DotNetBar.TabControl();
            this.infotabControlPanelTags = new DevComponents.DotNetBar.TabControlPanel();
            this.displayTags = new Jaldalin.Controls.Library.DisplayTags();
            this.infotabTags = new DevComponents.DotNetBar.TabItem();
            this.infotabControlPanelRO = new DevComponents.DotNetBar.TabControlPanel();
            this.displayRO = new Jaldalin.Controls.Library.DisplayRO();
            this.infotabRO = new DevComponents.DotNetBar.TabItem();
            this.infotabControlPanelTransitions = new DevComponents.DotNetBar.TabControlPanel();
            this.displayTransition = new Jaldalin.Controls.Library.DisplayTransition();
            this.infotabTransition = new DevComponents.DotNetBar.TabItem();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.displayHistory = new Jaldalin.Controls.Library.DisplayHistory();
            this.infotabHistory = new DevComponents.DotNetBar.TabItem();
            this.tcpApplicability = new DevComponents.DotNetBar.TabControlPanel();
            this.displayApplicability = new Jaldalin.Controls.Library.DisplayApplicability();
            this.infotabApplicability = new DevComponents.DotNetBar.TabItem();
            this.tcpFoldoutMaint = new DevComponents.DotNetBar.TabControlPanel();
            this.displayFoldoutMaint = new Jaldalin.Controls.Library.DisplayFoldoutMaint();
            this.infotabFoldoutMaint = new DevComponents.DotNetBar.TabItem();
            this.expandableSplitter2 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.epAnnotations = new DevComponents.DotNetBar.ExpandablePanel();
            this.ctrlAnnotationDetails = new Jaldalin.Controls.Library.AnnotationDetails();
            this.btnAnnoDetailsPushPin = new DevComponents.DotNetBar.ButtonX();
            this.expandableSplitter3 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.tc = new Jaldalin.Controls.Library.DisplayTabControl();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.tmrTreeView = new System.Windows.Forms.Timer(this.components);
            this.tmrAutomatic = new System.Windows.Forms.Timer(this.components);
            this.tmrCloseTabItems = new System.Windows.Forms.Timer(this.components);
            this.epProcedures.SuspendLayout();
            this.toolsPanel.SuspendLayout();
            this.infoPanel.SuspendLayout();
            this.epAnnotations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolsTabs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoTabs)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControl1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.office2007StartButton1,
            this.btnAdmin,
            this.btnHelp,
            this.qatCustomizeItem1});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Size = new System.Drawing.Size(1024, 24);
            this.ribbonControl1.TabIndex = 0;
            // 
            // office2007StartButton1
            // 
            this.office2007StartButton1.Name = "office2007StartButton1";
            this.office2007StartButton1.Text = "&WELDAZA";
            this.office2007StartButton1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer1});
            this.office2007StartButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.office2007StartButton1_MouseDown);
            // 
            // itemContainer1
            // 
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer2,
            this.itemContainer5});
            // 
            // itemContainer2
            // 
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3,
            this.icRecentDocs});
            // 
            // itemContainer3
            // 
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNew,
            this.btnOpen,
            this.btnPrepare,
            this.btnPrint});
            // 
            // btnNew
            // 
            this.btnNew.Name = "btnNew";
            this.btnNew.Text = "&New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Text = "&Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnPrepare
            // 
            this.btnPrepare.Name = "btnPrepare";
            this.btnPrepare.Text = "P&repare";
            // 
            // btnPrint
            // 
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Text = "&Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // icRecentDocs
            // 
            this.icRecentDocs.Name = "icRecentDocs";
            this.icRecentDocs.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem8});
            // 
            // labelItem8
            // 
            this.labelItem8.Name = "labelItem8";
            this.labelItem8.Text = "Recent Documents";
            // 
            // itemContainer5
            // 
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnOptions,
            this.btnExit});
            // 
            // btnOptions
            // 
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Text = "WELDAZA Opt&ions";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnExit
            // 
            this.btnExit.Name = "btnExit";
            this.btnExit.Text = "E&xit WELDAZA";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnAdmin
            // 
            this.btnAdmin.Name = "btnAdmin";
            this.btnAdmin.Text = "Administration";
            this.btnAdmin.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnUpdateFormats,
            this.btnManageSecurity,
            this.btnResetSecurity,
            this.btnEditItem,
            this.btnSendErrorLog});
            // 
            // btnUpdateFormats
            // 
            this.btnUpdateFormats.Name = "btnUpdateFormats";
            this.btnUpdateFormats.Text = "Update Formats";
            this.btnUpdateFormats.Click += new System.EventHandler(this.btnUpdateFormat_Click);
            // 
            // btnManageSecurity
            // 
            this.btnManageSecurity.Name = "btnManageSecurity";
            this.btnManageSecurity.Text = "Manage Security";
            this.btnManageSecurity.Click += new System.EventHandler(this.btnManageSecurity_Click);
            // 
            // btnResetSecurity
            // 
            this.btnResetSecurity.Name = "btnResetSecurity";
            this.btnResetSecurity.Text = "Reset Security";
            this.btnResetSecurity.Click += new System.EventHandler(this.btnResetSecurity_Click);
            // 
            // btnEditItem
            // 
            this.btnEditItem.Name = "btnEditItem";
            this.btnEditItem.Text = "Edit Item Properties";
            this.btnEditItem.Click += new System.EventHandler(this.btnEditItem_Click);
            // 
            // btnSendErrorLog
            // 
            this.btnSendErrorLog.Name = "btnSendErrorLog";
            this.btnSendErrorLog.Text = "Send Error Log";
            this.btnSendErrorLog.Click += new System.EventHandler(this.btnSendErrorLog_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Text = "Help";
            this.btnHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnShortCuts,
            this.btnHelpAbout,
            this.btnHelpVWeb});
            // 
            // btnShortCuts
            // 
            this.btnShortCuts.Name = "btnShortCuts";
            this.btnShortCuts.Text = "Keyboard Shortcuts";
            this.btnShortCuts.Click += new System.EventHandler(this.btnShortCuts_Click);
            // 
            // btnHelpAbout
            // 
            this.btnHelpAbout.Name = "btnHelpAbout";
            this.btnHelpAbout.Text = "About WELDAZA";
            this.btnHelpAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnHelpVWeb
            // 
            this.btnHelpVWeb.Name = "btnHelpVWeb";
            this.btnHelpVWeb.Text = "WELDAZA on the Web";
            this.btnHelpVWeb.Click += new System.EventHandler(this.btnObvolorWeb_Click);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            // 
            // bottomBar
            // 
            this.bottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.bottomProgBar,
            this.lblItemID,
            this.lblEditView,
            this.lblUser,
            this.lblLastChange,
            this.lblResolution});
            this.bottomBar.Name = "bottomBar";
            this.bottomBar.TabIndex = 1;
            // 
            // bottomProgBar
            // 
            this.bottomProgBar.Name = "bottomProgBar";
            this.bottomProgBar.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            // 
            // lblItemID
            // 
            this.lblItemID.Name = "lblItemID";
            this.lblItemID.Text = "No Item Selected";
            // 
            // lblEditView
            // 
            this.lblEditView.Name = "lblEditView";
            this.lblEditView.Text = "Edit";
            // 
            // lblUser
            // 
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "User";
            // 
            // lblLastChange
            // 
            this.lblLastChange.Name = "lblLastChange";
            this.lblLastChange.Text = "";
            // 
            // lblResolution
            // 
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Text = "Resolution";
            this.lblResolution.Click += new System.EventHandler(this.lblResolution_Click);
            // 
            // epProcedures
            // 
            this.epProcedures.Controls.Add(this.tv);
            this.epProcedures.Controls.Add(this.cmbFont);
            this.epProcedures.Dock = System.Windows.Forms.DockStyle.Left;
            this.epProcedures.Name = "epProcedures";
            this.epProcedures.Size = new System.Drawing.Size(250, 600);
            this.epProcedures.TitleText = "Procedures";
            // 
            // tv
            // 
            this.tv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv.Name = "tv";
            this.tv.TabIndex = 0;
            this.tv.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_BeforeExpand);
            this.tv.SectionShouldClose += this.tv_SectionShouldClose;
            this.tv.WordSectionDeleted += this.tv_WordSectionDeleted;
            // 
            // cmbFont
            // 
            this.cmbFont.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cmbFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFont.Name = "cmbFont";
            this.cmbFont.TabIndex = 1;
            this.cmbFont.SelectedIndexChanged += new System.EventHandler(this.cmbFont_SelectedIndexChanged);
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.Dock = System.Windows.Forms.DockStyle.Left;
            this.expandableSplitter1.Name = "expandableSplitter1";
            // 
            // toolsPanel
            // 
            this.toolsPanel.Controls.Add(this.toolsTabs);
            this.toolsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolsPanel.Name = "toolsPanel";
            this.toolsPanel.Size = new System.Drawing.Size(300, 600);
            this.toolsPanel.TitleText = "Tools";
            // 
            // toolsTabs
            // 
            this.toolsTabs.CanReorderTabs = true;
            this.toolsTabs.Controls.Add(this.annotationSearch);
            this.toolsTabs.Controls.Add(this.tabControlPanel2);
            this.toolsTabs.Controls.Add(this.tabControlPanelLD);
            this.toolsTabs.Controls.Add(this.tabControlPanel3);
            this.toolsTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolsTabs.Name = "toolsTabs";
            this.toolsTabs.SelectedTabIndex = 0;
            this.toolsTabs.Tabs.Add(this.toolstabResults);
            this.toolsTabs.Tabs.Add(this.toolsTabBookMarks);
            this.toolsTabs.Tabs.Add(this.tabItemLibDocs);
            this.toolsTabs.Tabs.Add(this.toosTabReports);
            // 
            // annotationSearch
            // 
            this.annotationSearch.Controls.Add(this.displaySearch1);
            this.annotationSearch.Name = "annotationSearch";
            this.annotationSearch.TabItem = this.toolstabResults;
            // 
            // displaySearch1
            // 
            this.displaySearch1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displaySearch1.Name = "displaySearch1";
            // 
            // toolstabResults
            // 
            this.toolstabResults.AttachedControl = this.annotationSearch;
            this.toolstabResults.Name = "toolstabResults";
            this.toolstabResults.Text = "Search";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.displayBookMarks);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.TabItem = this.toolsTabBookMarks;
            // 
            // displayBookMarks
            // 
            this.displayBookMarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayBookMarks.Name = "displayBookMarks";
            // 
            // toolsTabBookMarks
            // 
            this.toolsTabBookMarks.AttachedControl = this.tabControlPanel2;
            this.toolsTabBookMarks.Name = "toolsTabBookMarks";
            this.toolsTabBookMarks.Text = "Bookmarks";
            this.toolsTabBookMarks.Click += new System.EventHandler(this.infotabBookMarks_Click);
            // 
            // tabControlPanelLD
            // 
            this.tabControlPanelLD.Controls.Add(this.displayLibDocs);
            this.tabControlPanelLD.Name = "tabControlPanelLD";
            this.tabControlPanelLD.TabItem = this.tabItemLibDocs;
            // 
            // displayLibDocs
            // 
            this.displayLibDocs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayLibDocs.Name = "displayLibDocs";
            // 
            // tabItemLibDocs
            // 
            this.tabItemLibDocs.AttachedControl = this.tabControlPanelLD;
            this.tabItemLibDocs.Name = "tabItemLibDocs";
            this.tabItemLibDocs.Text = "Lib Docs";
            this.tabItemLibDocs.Click += new System.EventHandler(this.tabItemLibDocs_Click);
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.displayReports);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.TabItem = this.toosTabReports;
            // 
            // displayReports
            // 
            this.displayReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayReports.Name = "displayReports";
            // 
            // toosTabReports
            // 
            this.toosTabReports.AttachedControl = this.tabControlPanel3;
            this.toosTabReports.Name = "toosTabReports";
            this.toosTabReports.Text = "Reports";
            this.displayBookMarks.MyDisplayTabControl = this.tc;
            // 
            // expandableSplitter4
            // 
            this.expandableSplitter4.Dock = System.Windows.Forms.DockStyle.Right;
            this.expandableSplitter4.Name = "expandableSplitter4";
            // 
            // infoPanel
            // 
            this.infoPanel.Controls.Add(this.infoTabs);
            this.infoPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.Size = new System.Drawing.Size(300, 600);
            this.infoPanel.TitleText = "Information";
            // 
            // infoTabs
            // 
            this.infoTabs.CanReorderTabs = true;
            this.infoTabs.Controls.Add(this.infotabControlPanelTags);
            this.infoTabs.Controls.Add(this.infotabControlPanelRO);
            this.infoTabs.Controls.Add(this.infotabControlPanelTransitions);
            this.infoTabs.Controls.Add(this.tabControlPanel1);
            this.infoTabs.Controls.Add(this.tcpApplicability);
            this.infoTabs.Controls.Add(this.tcpFoldoutMaint);
            this.infoTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoTabs.Name = "infoTabs";
            this.infoTabs.SelectedTabIndex = 0;
            this.infoTabs.Tabs.Add(this.infotabTags);
            this.infoTabs.Tabs.Add(this.infotabRO);
            this.infoTabs.Tabs.Add(this.infotabTransition);
            this.infoTabs.Tabs.Add(this.infotabHistory);
            this.infoTabs.Tabs.Add(this.infotabApplicability);
            this.infoTabs.Tabs.Add(this.infotabFoldoutMaint);
            // 
            // infotabControlPanelTags
            // 
            this.infotabControlPanelTags.Controls.Add(this.displayTags);
            this.infotabControlPanelTags.Name = "infotabControlPanelTags";
            this.infotabControlPanelTags.TabItem = this.infotabTags;
            // 
            // displayTags
            // 
            this.displayTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayTags.Name = "displayTags";
            // 
            // infotabTags
            // 
            this.infotabTags.AttachedControl = this.infotabControlPanelTags;
            this.infotabTags.Name = "infotabTags";
            this.infotabTags.Text = "Tags";
            this.infotabTags.Click += new System.EventHandler(this.infotabTags_Click);
            // 
            // infotabControlPanelRO
            // 
            this.infotabControlPanelRO.Controls.Add(this.displayRO);
            this.infotabControlPanelRO.Name = "infotabControlPanelRO";
            this.infotabControlPanelRO.TabItem = this.infotabRO;
            // 
            // displayRO
            // 
            this.displayRO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayRO.Name = "displayRO";
            // 
            // infotabRO
            // 
            this.infotabRO.AttachedControl = this.infotabControlPanelRO;
            this.infotabRO.Name = "infotabRO";
            this.infotabRO.Text = "RO";
            this.infotabRO.Click += new System.EventHandler(this.infotabRO_Click);
            // 
            // infotabControlPanelTransitions
            // 
            this.infotabControlPanelTransitions.Controls.Add(this.displayTransition);
            this.infotabControlPanelTransitions.Name = "infotabControlPanelTransitions";
            this.infotabControlPanelTransitions.TabItem = this.infotabTransition;
            // 
            // displayTransition
            // 
            this.displayTransition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayTransition.Name = "displayTransition";
            // 
            // infotabTransition
            // 
            this.infotabTransition.AttachedControl = this.infotabControlPanelTransitions;
            this.infotabTransition.Name = "infotabTransition";
            this.infotabTransition.Text = "Transition";
            this.infotabTransition.Click += new System.EventHandler(this.infotabTransition_Click);
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.displayHistory);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.TabItem = this.infotabHistory;
            // 
            // displayHistory
            // 
            this.displayHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayHistory.Name = "displayHistory";
            // 
            // infotabHistory
            // 
            this.infotabHistory.AttachedControl = this.tabControlPanel1;
            this.infotabHistory.Name = "infotabHistory";
            this.infotabHistory.Text = "History";
            // 
            // tcpApplicability
            // 
            this.tcpApplicability.Controls.Add(this.displayApplicability);
            this.tcpApplicability.Name = "tcpApplicability";
            this.tcpApplicability.TabItem = this.infotabApplicability;
            // 
            // displayApplicability
            // 
            this.displayApplicability.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayApplicability.Name = "displayApplicability";
            // 
            // infotabApplicability
            // 
            this.infotabApplicability.AttachedControl = this.tcpApplicability;
            this.infotabApplicability.Name = "infotabApplicability";
            this.infotabApplicability.Text = "Applicability";
            // 
            // tcpFoldoutMaint
            // 
            this.tcpFoldoutMaint.Controls.Add(this.displayFoldoutMaint);
            this.tcpFoldoutMaint.Name = "tcpFoldoutMaint";
            this.tcpFoldoutMaint.TabItem = this.infotabFoldoutMaint;
            // 
            // displayFoldoutMaint
            // 
            this.displayFoldoutMaint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayFoldoutMaint.Name = "displayFoldoutMaint";
            // 
            // infotabFoldoutMaint
            // 
            this.infotabFoldoutMaint.AttachedControl = this.tcpFoldoutMaint;
            this.infotabFoldoutMaint.Name = "infotabFoldoutMaint";
            this.infotabFoldoutMaint.Text = "Foldout Maintenance";
            // 
            // expandableSplitter2
            // 
            this.expandableSplitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.expandableSplitter2.Name = "expandableSplitter2";
            // 
            // epAnnotations
            // 
            this.epAnnotations.Controls.Add(this.ctrlAnnotationDetails);
            this.epAnnotations.Controls.Add(this.btnAnnoDetailsPushPin);
            this.epAnnotations.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.epAnnotations.Name = "epAnnotations";
            this.epAnnotations.Size = new System.Drawing.Size(800, 150);
            this.epAnnotations.TitleText = "Annotations";
            // 
            // ctrlAnnotationDetails
            // 
            this.ctrlAnnotationDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlAnnotationDetails.Name = "ctrlAnnotationDetails";
            // 
            // btnAnnoDetailsPushPin
            // 
            this.btnAnnoDetailsPushPin.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAnnoDetailsPushPin.Name = "btnAnnoDetailsPushPin";
            this.btnAnnoDetailsPushPin.Size = new System.Drawing.Size(24, 24);
            this.btnAnnoDetailsPushPin.Text = "Pin";
            this.btnAnnoDetailsPushPin.Click += new System.EventHandler(this.btnAnnoDetailsPushPin_Click);
            // 
            // expandableSplitter3
            // 
            this.expandableSplitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.expandableSplitter3.Name = "expandableSplitter3";
            // 
            // tc
            // 
            this.tc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc.Name = "tc";
            this.tc.TabIndex = 2;
            this.tc.SelectedDisplayTabItemChanged += this.tc_SelectedDisplayTabItemChanged;
            this.tc.ItemSelectedChanged += this.tc_ItemSelectedChanged;
            this.tc.StepPanelModeChange += this.tc_StepPanelModeChange;
            this.tc.WordSectionClose += this.tc_WordSectionClose;
            this.tc.WordSectionDeleted += this.tc_WordSectionDeleted;
            // 
            // tmrTreeView
            // 
            this.tmrTreeView.Tick += new System.EventHandler(this.tmrTreeView_Tick);
            // 
            // tmrCloseTabItems
            // 
            // 
            // frmWELDAZA
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.tc);
            this.Controls.Add(this.expandableSplitter2);
            this.Controls.Add(this.infoPanel);
            this.Controls.Add(this.expandableSplitter4);
            this.Controls.Add(this.toolsPanel);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.epProcedures);
            this.Controls.Add(this.expandableSplitter3);
            this.Controls.Add(this.epAnnotations);
            this.Controls.Add(this.bottomBar);
            this.Controls.Add(this.ribbonControl1);
            this.MainMenuStrip = this.ribbonControl1;
            this.Name = "frmWELDAZA";
            this.Text = "WELDAZA";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWELDAZA_FormClosing);
            this.Load += new System.EventHandler(this.frmWELDAZA_Load);
            this.Resize += new System.EventHandler(this.frmWELDAZA_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.toolsTabs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoTabs)).EndInit();
            this.epProcedures.ResumeLayout(false);
            this.toolsPanel.ResumeLayout(false);
            this.infoPanel.ResumeLayout(false);
            this.epAnnotations.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
