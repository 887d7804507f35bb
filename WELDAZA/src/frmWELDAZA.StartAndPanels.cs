using System;
using System.Diagnostics;
using System.Windows.Forms;
using log4net;
using DevComponents.DotNetBar;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using Jaldalin.Print.Library;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    public partial class frmWELDAZA : Office2007RibbonForm
    {
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public SessionInfo MySessionInfo
        {
            get { return _MySessionInfo; }
            set { _MySessionInfo = value; }
        }
        /// <summary>
        /// While set (an import is running), the activity timer does not ping the session.
        /// </summary>
        public bool DisablePing
        {
            get { return _DisablePing; }
            set { _DisablePing = value; }
        }

        #region Start and close
        private void frmWELDAZA_Load(object sender, EventArgs e)
        {
            if (MyParent == null)
            {
                MySessionInfo = SessionInfo.BeginSession(Environment.MachineName, Process.GetCurrentProcess().Id);
                if (MySessionInfo == null)
                {
                    MessageBox.Show("This database is locked by the Administrator.  Please try again later", "WELDAZA Locked");
                    Close();
                    return;
                }
                tc.MySessionInfo = MySessionInfo;
                MakeDatabaseChanges();
                // The session is pinged every minute so that others see it as active.
                MyActivityTimer = new System.Threading.Timer(PingSession, null, 60000, 60000);
            }
            else
                MySessionInfo = MyParent.MySessionInfo;
            MyUserInfo = UserInfo.GetByUserID(MySessionInfo.UserID);
            // A user not yet known is added, in the top folder's default group (as Manage Security adds one).
            if (MyUserInfo == null)
            {
                User u = User.MakeUser(MySessionInfo.UserID, "", "", "", "", "", "", "", "", "", "", DateTime.Now, MySessionInfo.UserID);
                int gid = FolderInfo.Get(1).FolderConfig.Security_Group;
                Membership.MakeMembership(u, Group.Get(gid == 0 ? 1 : gid), "", "");
                MyUserInfo = UserInfo.GetByUserID(MySessionInfo.UserID);
            }
            ctrlAnnotationDetails.MyUserInfo = MyUserInfo;
            DisplayHistory.MyUserInfo = DisplayTransition.MyUserInfo = DisplayTags.MyUserInfo = MyUserInfo;
            _MyMRIList = MostRecentItemList.GetMRILst(Properties.Settings.Default.MRIList, 10);
            SetupMRU();
            displaySearch1.SetupAnnotationSearch(ctrlAnnotationDetails, tc);
            ctrlAnnotationDetails.SetupAnnotations(displaySearch1);
            epProcedures.TitleText = getProcedurePanelHeading();
            StepTabRibbon.PasteNoReturnsSetting = Properties.Settings.Default.PasteNoReturns;
            StepTabRibbon.PastePlainTextSetting = Properties.Settings.Default.PastePlainText;
            StepTabRibbon.SpecifiedVisioPath = Properties.Settings.Default.VisioPath;
            tc.SyncEnhancedDocuments = Properties.Settings.Default.SyncEnhancedDocuments;
            SetCaption(null);
        }
        private void PingSession(object state)
        {
            if (DisablePing || MySessionInfo == null) return;
            try { MySessionInfo.PingSession(); }
            catch (Exception ex) { _MyLog.Warn("Session ping", ex); }
        }
        private void frmWELDAZA_FormClosing(object sender, FormClosingEventArgs e)
        {
            tc.ShuttingDown = true;
            tc.SaveCurrentEditItem();
            if (_MyMRIList != null)
            {
                Properties.Settings.Default.MRIList = _MyMRIList.ToSettings();
                Properties.Settings.Default.Save();
            }
            if (MyParent == null && MySessionInfo != null)
            {
                if (MyActivityTimer != null) MyActivityTimer.Dispose();
                MySessionInfo.EndSession();
            }
        }
        #endregion

        #region Tree handlers
        private void tv_NodeSelect(object sender, obvolorTreeEventArgs args)
        {
            VETreeNode tn = args.Node as VETreeNode;
            SetCaption(tn);
            if (tn == null) return;
            _CurrentItem = tn.VEObject as ItemInfo;
            lblItemID.Text = _CurrentItem == null ? "No Item Selected" : string.Format("ItemID = {0}", _CurrentItem.ItemID);
            btnPrint.Visible = _CurrentItem != null;
            DocVersionInfo dvi = tn.VEObject as DocVersionInfo;
            if (dvi != null) SelectedDVI = dvi;
            else if (_CurrentItem != null) SelectedDVI = _CurrentItem.MyDocVersion;
        }
        private void tv_NodeNew(object sender, obvolorTreeEventArgs args)
        {
            VETreeNode tn = args.Node as VETreeNode;
            ItemInfo ii = tn == null ? null : tn.VEObject as ItemInfo;
            if (ii != null) OpenItem(ii);
        }
        private void tv_OpenItem(object sender, obvolorTreeItemInfoEventArgs args)
        {
            _CurrentItem = args.MyItemInfo;
            _MyMRIList.Add(args.MyItemInfo);
            tc.OpenItem(args.MyItemInfo);
        }
        // Also the delete of a procedure that an import overwrites (dlgExportImport.ImportProcedureOverwrite).
        internal bool tv_DeleteItemInfo(object sender, obvolorTreeItemInfoEventArgs args)
        {
            tc.SaveCurrentEditItem();
            // A deleted procedure's tab closes, as a deleted section's does (SectionShouldClose); a deleted step
            // shown in the open tab is deleted there, as the editor's Delete does: it leaves the tab and the rest are renumbered.
            StepTabPanel stp = tc.GetProcedureTabPanel(args.MyItemInfo);
            EditItem ei = null;
            if (stp != null && args.MyItemInfo.IsProcedure) tc.CloseTabItem(stp.MyDisplayTabItem);
            else if (stp != null) stp.MyStepPanel._LookupEditItems.TryGetValue(args.MyItemInfo.ItemID, out ei);
            if (ei == null || !ei.DeleteItem(false)) Item.DeleteItemAndChildren(args.MyItemInfo);
            displayHistory.RefreshChangeList();
            return true;
        }
        private void tv_InsertItemInfo(object sender, obvolorTreeItemInfoEventArgs args)
        {
            tc.RefreshItem(args.MyItemInfo);
            displayHistory.RefreshChangeList();
        }
        private void tv_PasteItemInfo(object sender, obvolorTreeItemInfoPasteEventArgs args)
        {
            tc.RefreshItem(args.MyItemInfo);
            displayHistory.RefreshChangeList();
        }
        /// <summary>
        /// NodeInsert starts the timer; once the tree has settled, the inserted (selected) item is opened.
        /// </summary>
        private void tmrTreeView_Tick(object sender, EventArgs e)
        {
            tmrTreeView.Enabled = false;
            VETreeNode tn = tv.SelectedNode as VETreeNode;
            if (tn != null && tn.VEObject is ItemInfo)
                OpenItem(tn.VEObject as ItemInfo);
        }
        private void CreateEnhancedWindow(DocVersionInfo dvi)
        {
            if (_EnhancedForms == null) _EnhancedForms = new System.Collections.Generic.Dictionary<int, frmWELDAZA>();
            frmWELDAZA frm;
            if (!_EnhancedForms.TryGetValue(dvi.VersionID, out frm) || frm.IsDisposed)
            {
                frm = new frmWELDAZA(this, dvi);
                _EnhancedForms[dvi.VersionID] = frm;
            }
            frm.Show();
            frm.Activate();
        }
        #endregion

        #region Selected item
        /// <summary>
        /// The item selected in the editor (a step of a procedure tab, or a Word section's page) is
        /// handed to the annotation, bookmark, history, tag, transition and RO panels and shown in
        /// the status bar.
        /// </summary>
        private void tc_ItemSelectedChanged(object sender, ItemSelectedChangedEventArgs args)
        {
            if (args.MyItemInfo == null) return;
            _CurrentItem = args.MyItemInfo;
            // A Word section's page has no step panel, so the step panels get no edit item.
            SelectedStepTabPanel = sender as StepTabPanel;
            EditItem ei = SelectedStepTabPanel == null ? null : SelectedStepTabPanel.SelectedEditItem;
            lblItemID.Text = string.Format("ItemID = {0}", _CurrentItem.ItemID);
            ctrlAnnotationDetails.UpdateAnnotationGrid(_CurrentItem);
            displayBookMarks.MyEditItem = ei;
            displayHistory.MyEditItem = ei;
            displayTags.IsVisible = ei != null;
            displayTags.Mydvi = SelectedDVI;
            displayTags.MyEditItem = ei;
            // A figure's hidden box holds no text a transition could go into.
            displayTransition.MyRTB = ei == null || ei is ImageItem ? null : ei.MyStepRTB;
            displayRO.MyRTB = ei == null ? null : ei.MyStepRTB;
            displayApplicability.MyDisplayTabItem = tc.SelectedDisplayTabItem;
        }
        #endregion

        #region Print requests
        private void MyStepTabRibbon_PrintRequest(object sender, StepTabRibbonEventArgs args)
        {
            ProcedureInfo pi = args.Proc as ProcedureInfo;
            if (pi == null) return;
            tc.SaveCurrentEditItem(pi);
            DlgPrintProcedure dlg = new DlgPrintProcedure(pi);
            dlg.MySessionInfo = MySessionInfo;
            // The unit, as the ribbon's Continuous Action Summary hands it on: it also chooses where the PDF goes.
            dlg.SelectedSlave = pi.ProcedureConfig.SelectedSlave == 0 ? -1 : pi.ProcedureConfig.SelectedSlave;
            dlg.ShowDialog(this);
        }
        private void MyStepTabRibbon_AddProcToDocVersionInTree(object sender, StepTabRibbonEventArgs args)
        {
            tv.AdjustTree(args.Proc);
        }
        private void displaySearch1_PrintRequest(object sender, DisplaySearchEventArgs args)
        {
            if (displaySearch1.SearchResults == null) return;
            PDFReport report = new PDFReport(displaySearch1.ReportTitle, displaySearch1.TypesSelected, displaySearch1.SearchResults, ObvolorSettings.TemporaryFolder + @"\SearchResults.pdf");
            report.BuildReport();
            ShowReport(report.FileName);
        }
        private void displayReports_PrintRequest(object sender, DisplayReportsEventArgs args)
        {
            if (args.ROUsages != null)
            {
                PDFReport roReport = new PDFReport(args.ReportTitle, args.ROUsages, ObvolorSettings.TemporaryFolder + @"\ROUsageReport.pdf");
                roReport.BuildROUsageReport();
                ShowReport(roReport.FileName);
                return;
            }
            // The transition report of the procedure set.
            if (args.ReportTitle != "Transition Report" || args.MyDocVersion == null) return;
            PDFTransitionReport report = new PDFTransitionReport(args.MyDocVersion.MyFolder, ObvolorSettings.TemporaryFolder + @"\TransitionReport.pdf");
            report.MyDocVersionList = new System.Collections.Generic.List<DocVersionInfo>(new DocVersionInfo[] { args.MyDocVersion });
            report.BuildTransitionReport();
            ShowReport(ObvolorSettings.TemporaryFolder + @"\TransitionReport.pdf");
        }
        private void displayLibDocs_PrintRequest(object sender, DisplayLibDocEventArgs args)
        {
            PDFReport report = new PDFReport(args.ReportTitle, args.LibDocList, ObvolorSettings.TemporaryFolder + @"\LibDocUsage.pdf");
            report.BuildLibDocReport();
            ShowReport(report.FileName);
        }
        private void ShowReport(string fileName)
        {
            try { ShellFile.Open(fileName); }
            catch (Exception ex) { MessageBox.Show(this, fileName + "\r\n" + ex.Message, "Report written"); }
        }
        #endregion

        #region Panels and captions
        private void ribbonControl1_ExpandedChanged(object sender, EventArgs e)
        {
            tc.RibbonExpanded = ribbonControl1.Expanded;
        }
        private void btnAnnoDetailsPushPin_Click(object sender, EventArgs e)
        {
            btnAnnoDetailsPushPin.Checked = !btnAnnoDetailsPushPin.Checked;
        }
        private void InitiateSearch(bool searchFlag)
        {
            displaySearch1.Mydocversion = SelectedDVI;
        }
        private void InitiateDisplayReports(bool reportFlag)
        {
            displayReports.Mydocversion = SelectedDVI;
            displayReports.MyROFSTLookup = SelectedDVI != null && SelectedDVI.DocVersionAssociationCount > 0 ? SelectedDVI.DocVersionAssociations[0].MyROFst.GetROFSTLookup(SelectedDVI) : null;
        }
        private void SetCaption(VETreeNode tn)
        {
            string title = "WELDAZA - " + Database.ActiveDatabase;
            if (tn != null) title += " - " + tn.VEObject.ToString();
            Text = title;
        }
        /// <summary>
        /// The procedure panel shows the top folder's title (or its name when it has none).
        /// </summary>
        private string getProcedurePanelHeading()
        {
            FolderInfo fi = FolderInfo.Get(1);
            return string.IsNullOrEmpty(fi.Title) ? fi.Name : fi.Title;
        }
        /// <summary>
        /// The SQL timeout kept in the top folder's properties; when none is set, the Database default in units of twenty seconds, rounded up.
        /// </summary>
        private int getTimeout()
        {
            int timeout;
            if (int.TryParse(FolderInfo.Get(1).FolderConfig.GetValue("Default", "SqlTimeout"), out timeout) && timeout > 0)
                return timeout;
            return (Database.DefaultTimeout + 19) / 20;
        }
        private void SetupMRU()
        {
            icRecentDocs.SubItems.Clear();
            icRecentDocs.SubItems.Add(labelItem8);
            foreach (MostRecentItem mri in _MyMRIList)
            {
                ButtonItem btn = new ButtonItem();
                btn.Text = mri.MenuTitle;
                btn.Tooltip = mri.ToolTip;
                btn.Tag = mri;
                btn.Click += new EventHandler(btnMRU_Click);
                icRecentDocs.SubItems.Add(btn);
            }
        }
        private void btnMRU_Click(object sender, EventArgs e)
        {
            MostRecentItem mri = (sender as ButtonItem).Tag as MostRecentItem;
            if (mri != null && mri.MyItemInfo != null)
                tc.OpenItem(_MyMRIList.Add(mri.MyItemInfo).MyItemInfo);
        }
        #endregion

        #region Security
        private void btnManageSecurity_Click(object sender, EventArgs e)
        {
            dlgManageSecurity dlg = new dlgManageSecurity();
            dlg.ShowDialog(this);
        }
        private void btnResetSecurity_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Reset security to its initial state?", "Reset Security", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                ResetSecurity.Execute();
        }
        #endregion
    }
}
