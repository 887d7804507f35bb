/*
 * Handles the main ribbon form's events from the procedure tree, the ribbon buttons, the info and
 * tools panel tabs and the step tab control. Expanding a tree node either opens a separate window
 * for a folder's enhanced working draft or loads the node's children, and the loading events
 * report progress through the ProgBar properties at the end. Property requests from the tree check
 * out the folder, working draft or procedure before its property dialog is shown and check it in
 * afterwards. Tab control events keep the tree selection, caption, RO lookup and side panels
 * matched to the selected tab.
 */
using System;
using System.Windows.Forms;
using System.Media;
using System.Drawing;
using DevComponents.DotNetBar;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using WELDAZA.CSLA.Library;
using log4net;
using System.Xml.XPath;

namespace WELDAZA
{
    public partial class frmWELDAZA : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Event Handlers
        /// <summary>
        /// Sets the shared _ExpandingTree flag, which this method never resets. A folder is not
        /// expanded in the tree when this is the top-level window, the SeparateWindows setting is
        /// on, the folder has exactly one working draft, and that draft's enhanced-documents config
        /// has a source pointer. Such a folder opens in its own enhanced window instead, and its
        /// child nodes are cleared. Any other node loads its children, and its four loading events
        /// drive the bottom progress bar.
        /// </summary>
        private void tv_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            _ExpandingTree = true;
            VETreeNode tn = (VETreeNode)e.Node;
            if (MyParent == null && Properties.Settings.Default.SeparateWindows && tn.VEObject is FolderInfo && ((tn.VEObject as FolderInfo).FolderDocVersionCount == 1) && ((tn.VEObject as FolderInfo).FolderDocVersions[0].DocVersionConfig.MyEnhancedDocuments.HasSourcePointer))
            {
                CreateEnhancedWindow(((tn.VEObject as FolderInfo).FolderDocVersions[0]));
                tn.Nodes.Clear();
            }
            else
            {
                    tn.LoadingChildrenDone += new VETreeNodeEvent(tn_LoadingChildrenDone);
                    tn.LoadingChildrenMax += new VETreeNodeEvent(tn_LoadingChildrenMax);
                    tn.LoadingChildrenValue += new VETreeNodeEvent(tn_LoadingChildrenValue);
                    tn.LoadingChildrenSQL += new VETreeNodeEvent(tn_LoadingChildrenSQL);
                    tn.LoadChildren(true);
            }
        }
        /// <summary>
        /// Shows the property page for the folder, working draft, procedure or section in args and
        /// returns the dialog's result. It returns DialogResult.None when a check-out is refused.
        /// With PropPageStyle 3, a generic property grid is used and nothing is checked out.
        /// Otherwise the first non-null config is handled, tested in the order folder, working
        /// draft, procedure, section.
        /// </summary>
        private DialogResult tv_NodeOpenProperty(object sender, obvolorTreePropertyEventArgs args)
        {
            this.Cursor = Cursors.WaitCursor;
            DialogResult drop = DialogResult.Cancel;
            // The setting is unboxed straight to int, so the stored value must be an int.
            if ((int)Properties.Settings.Default["PropPageStyle"] == 3)
            {
                frmPropGrid frmPG = new frmPropGrid(args.ConfigObject, args.Title);
                drop = frmPG.ShowDialog();
                // The grid edits the config; on OK its folder, working draft, procedure or section is saved, as their dialogs' OK does.
                if (drop == DialogResult.OK && args.FolderConfig != null) args.FolderConfig.MyFolder.Save();
                if (drop == DialogResult.OK && args.DocVersionConfig != null) args.DocVersionConfig.MyDocVersion.Save();
                if (drop == DialogResult.OK && args.ProcedureConfig != null) args.ProcedureConfig.MyProcedure.Save();
                if (drop == DialogResult.OK && args.SectionConfig != null) args.SectionConfig.MySection.Save();
            }
            else
            {
                // i holds the id returned by CheckOutItem, and that id is handed back to
                // CheckInItem once the dialog closes.
                string reason;
                int i;
                if (args.FolderConfig != null)
                {
                    reason = string.Empty;
                    // When the check-out is refused, CanCheckOutItem fills reason, and that text
                    // becomes the warning message.
                    if (!MySessionInfo.CanCheckOutItem(args.FolderConfig.MyFolder.FolderID, CheckOutType.FolderProperties, ref reason))
                    {
                        MessageBox.Show(this, reason, "Folder Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Cursor = Cursors.Default;
                        // This early return skips the cursor reset at the end, so the cursor is
                        // restored here.
                        return DialogResult.None;
                    }
                    else
                    {
                        i = MySessionInfo.CheckOutItem(args.FolderConfig.MyFolder.FolderID, CheckOutType.FolderProperties);
                    }
                    frmFolderProperties frmFoP = new frmFolderProperties(args.FolderConfig);
                    drop = frmFoP.ShowDialog();
                    if (drop == DialogResult.OK)
                    {
                        // On OK, the panel heading is rebuilt and the database timeout is
                        // recomputed as 20 times getTimeout(). For example, a value of 15 from
                        // getTimeout gives 300.
                        epProcedures.TitleText = getProcedurePanelHeading();
                        Database.DefaultTimeout = 20 * getTimeout();
                    }
                    // Check-in happens whether the dialog ended with OK or Cancel.
                    MySessionInfo.CheckInItem(i);
                }
                else if (args.DocVersionConfig != null)
                {
                    reason = string.Empty;
                    if (!MySessionInfo.CanCheckOutItem(args.DocVersionConfig.MyDocVersion.VersionID, CheckOutType.VersionProperties, ref reason))
                    {
                        MessageBox.Show(this, reason, "Working Draft Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Cursor = Cursors.Default;
                        return DialogResult.None;
                    }
                    else
                    {
                        i = MySessionInfo.CheckOutItem(args.DocVersionConfig.MyDocVersion.VersionID, CheckOutType.VersionProperties);
                    }
                    frmVersionsProperties frmVP = new frmVersionsProperties(args.DocVersionConfig);
                    // The dialog is given the main form's bottom progress bar.
                    frmVP.ProgressBar = bottomProgBar;
                    drop = frmVP.ShowDialog();
                    MySessionInfo.CheckInItem(i);
                }
                else if (args.ProcedureConfig != null)
                {
                    reason = string.Empty;
                    if (!MySessionInfo.CanCheckOutItem(args.ProcedureConfig.MyProcedure.ItemID, CheckOutType.ProcedureProperties, ref reason))
                    {
                        MessageBox.Show(this, reason, "Procedure Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Cursor = Cursors.Default;
                        return DialogResult.None;
                    }
                    else
                    {
                        i = MySessionInfo.CheckOutItem(args.ProcedureConfig.MyProcedure.ItemID, CheckOutType.ProcedureProperties);
                    }
                    frmProcedureProperties frmPRP = new frmProcedureProperties(args.ProcedureConfig);
                    drop = frmPRP.ShowDialog();
                    MySessionInfo.CheckInItem(i);
                }
                else if (args.SectionConfig != null)
                {
                    // The dialog is built before the check-out test, so it is created even when
                    // the check-out is refused.
                    frmSectionProperties frmFP = new frmSectionProperties(args.SectionConfig);
                    reason = string.Empty;
                    // Permission is tested against the parent procedure. The actual check-out
                    // below is of the section's library document, with the LibraryProperties type,
                    // when the section has a Word document.
                    if (!MySessionInfo.CanCheckOutItem(args.SectionConfig.MySection.MySectionInfo.MyProcedure.ItemID, CheckOutType.ProcedureProperties, ref reason))
                    {
                        MessageBox.Show(this, reason, "Procedure Already Checked Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);                        
                        this.Cursor = Cursors.Default;
                        return DialogResult.None;
                    }
                    else
                    {
                        if (args.SectionConfig.MySection.MyContent.MyEntry.MyDocument != null)
                            i = MySessionInfo.CheckOutItem(args.SectionConfig.MySection.MyContent.MyEntry.MyDocument.DocID, CheckOutType.LibraryProperties);
                        else
                            i = MySessionInfo.CheckOutItem(args.SectionConfig.MySection.MySectionInfo.MyProcedure.ItemID, CheckOutType.ProcedureProperties);
                    }
                    drop = frmFP.ShowDialog();
                    // The library document list is refilled and its selection restored only if
                    // that list has already been loaded.
                    if (drop == DialogResult.OK && displayLibDocs.LibDocList != null)
                    {
                        displayLibDocs.LibDocListFillIn(tc);
                        displayLibDocs.SetSelectedLibDoc();
                    }
                    // The Foldout Maintenance tab is filled again, with the section's Original Steps as saved.
                    if (drop == DialogResult.OK && displayFoldoutMaint.MyItemInfo != null)
                        displayFoldoutMaint.MyItemInfo = displayFoldoutMaint.MyItemInfo;
                    // Releases whichever check-out was taken above, the document or the procedure.
                    MySessionInfo.CheckInItem(i);
                }
            }
            this.Cursor = Cursors.Default;
            return drop;
        }
        /// <summary>
        /// Turns a stored colour string into a Color. For "[255, 0, 128]", the brackets are cut
        /// off, the parts are split on commas and their leading spaces trimmed, so j is 3 and the
        /// result is RGB (255,0,128). With four parts, the first two characters of each part are
        /// dropped, so "[A=255, R=0, G=0, B=255]" gives ARGB (255,0,0,255). Fewer than three parts
        /// throws an index error, and parts past the fourth are ignored. Null or empty gives white,
        /// and any other string goes to Color.FromName.
        /// </summary>
        private static Color cGetColor(string strColor)
        {
            if (strColor != null && !strColor.Equals("") && strColor[0] == '[')
            {
                string[] Rgb = strColor.Substring(1, strColor.Length - 2).Split(",".ToCharArray());
                int j = 0;
                foreach (string rgb in Rgb)
                    Rgb[j++] = rgb.TrimStart(' ');
                if (j == 3)
                    return Color.FromArgb(int.Parse(Rgb[0]), int.Parse(Rgb[1]), int.Parse(Rgb[2]));
                else
                    return Color.FromArgb(int.Parse(Rgb[0].Substring(2)), int.Parse(Rgb[1].Substring(2)), int.Parse(Rgb[2].Substring(2)), int.Parse(Rgb[3].Substring(2)));
            }
            else if (strColor == null || strColor.Equals(""))
                return Color.White;
            else
                return Color.FromName(strColor);
        }
        /// <summary>
        /// The tree node's loading events below update the bottom progress bar through the ProgBar
        /// properties.
        /// </summary>
        void tn_LoadingChildrenSQL(object sender, VETreeNodeEventArgs args)
        {
            ProgBarText = "Loading SQL";
        }
        void tn_LoadingChildrenValue(object sender, VETreeNodeEventArgs args)
        {
            ProgBarValue = args.Value;
        }
        void tn_LoadingChildrenMax(object sender, VETreeNodeEventArgs args)
        {
            // The maximum is set before any value events arrive, so the values stay within the
            // bar's range.
            ProgBarMax = args.Value;
            ProgBarText = "Loading...";
        }
        void tn_LoadingChildrenDone(object sender, VETreeNodeEventArgs args)
        {
            // In debug mode the bar shows the load time passed in args.Info, followed by "
            // Seconds". Otherwise the text is cleared.
            if (ObvolorSettings.DebugMode)
                ProgBarText = args.Info + " Seconds";
            else
                ProgBarText = "";
        }
        #endregion
        #region Button Handlers
        private void btnSimStps_Click(object sender, EventArgs e)
        {
        }
        private void btnAbout_Click(object sender, EventArgs e)
        {
            AboutWELDAZA dialog = new AboutWELDAZA();
            dialog.ShowDialog();
        }
        private void btnObvolorWeb_Click(object sender, EventArgs e)
        {
            // Shown modeless, unlike the About dialog, so the main form stays usable.
            ObvolorWeb dlgVR = new ObvolorWeb();
            dlgVR.Show();
        }
        /// <summary>
        /// When the procedures panel is collapsed, the first click expands it, selects the first
        /// root node if nothing is selected, and focuses the tree. When the panel is already
        /// expanded, the click opens the selected node.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (!epProcedures.Expanded)
            {
                epProcedures.Expanded = true;
                if (tv.Nodes.Count > 0 && tv.SelectedNode == null)
                    tv.SelectedNode = tv.Nodes[0];
                tv.Focus();
            }
            else
            {
                tv.OpenNode();
            }
        }
        
        /// <summary>
        /// Does nothing unless the procedures panel is expanded, a node is selected, and the button
        /// has no sub-items. The node is expanded first. A folder then gets a new subfolder and a
        /// working draft gets a new procedure, while other node types get nothing.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            if (!epProcedures.Expanded)
                return;
            VETreeNode tn = tv.SelectedNode as VETreeNode;
            if (tn == null)
                return;
            if (btnNew.SubItems.Count > 0)
                return;
            tn.Expand();
            FolderInfo fi = tn.VEObject as FolderInfo;
            if (fi != null)
            {
                tv.tv_NodeNew(obvolorTreeView.MenuSelections.NewFolder);
            }
            else
            {
                DocVersionInfo dvi = tn.VEObject as DocVersionInfo;
                if (dvi != null)
                {
                    tv.tv_NodeNew(obvolorTreeView.MenuSelections.NewProcedure);
                }
            }
        }
        /// <summary>
        /// After the options dialog closes, whatever its result, the saved settings are copied into
        /// the ribbon's static paste and Visio settings and into the tab control's
        /// enhanced-document sync flag.
        /// </summary>
        private void btnOptions_Click(object sender, EventArgs e)
        {
            frmSysOptions dlgSO = new frmSysOptions();
            dlgSO.ShowDialog();
            StepTabRibbon.PasteNoReturnsSetting = Properties.Settings.Default.PasteNoReturns;
            StepTabRibbon.PastePlainTextSetting = Properties.Settings.Default.PastePlainText;
            StepTabRibbon.SpecifiedVisioPath = Properties.Settings.Default.VisioPath;
            tc.SyncEnhancedDocuments = Properties.Settings.Default.SyncEnhancedDocuments;
        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
        #region Information panel tabs
        private void infotabRO_Click(object sender, EventArgs e)
        {
            infoPanel.Expanded = true;
            infoTabs.SelectedTab = infotabRO;
            // With no RO data the getter has shown its message and given null.
            ROFstInfo rofst = SelectedROFst;
            if (rofst == null) return;
            displayRO.MyROFSTLookup = rofst.GetROFSTLookup(SelectedDVI);
            // The RO panel is pointed at the selected step's rich text box, or at null when no
            // step tab or edit item is selected.
            displayRO.MyRTB = SelectedStepTabPanel == null ? null : (SelectedStepTabPanel.MyStepPanel.SelectedEditItem == null ? null : SelectedStepTabPanel.MyStepPanel.SelectedEditItem.MyStepRTB);
            displayRO.ProgressBar = bottomProgBar;
        }
        private void infotabTransition_Click(object sender, EventArgs e)
        {
            if (tc == null || tc.SelectedDisplayTabItem == null)
                return;
            if (SelectedStepTabPanel == null)
                return;
            // Points the transition panel at the rich text box of the step selected in the current
            // step tab.
            displayTransition.MyRTB = SelectedStepTabPanel.MyStepPanel.SelectedEditItem.MyStepRTB;
        }
        private void tabItemLibDocs_Click(object sender, EventArgs e)
        {
            displayLibDocs.RefreshLibDocPanel(tc);
        }
        #endregion
        #region tv Handlers
        /// <summary>
        /// A Word section closes its Word item, and IsDeleting is passed along. A step section
        /// closes the procedure tab that displays it, if such a tab is open.
        /// </summary>
        private void tv_SectionShouldClose(object sender, obvolorTreeSectionInfoEventArgs args)
        {
            if (!args.MySectionInfo.IsStepSection)
                tc.CloseWordItem(args.MySectionInfo, args.IsDeleting);
            else
            {
                if (tc == null)
                    return;
                StepTabPanel stp = tc.GetProcedureTabPanel(args.MySectionInfo);
                if (stp == null) return;
                DisplayTabItem ti = stp.MyDisplayTabItem;
                tc.CloseTabItem(ti);
            }
        }
        private void tv_WordSectionDeleted(object sender, WordSectionEventArgs args)
        {
            // The library document panel is refreshed only for a Word section with a non-empty
            // library title, while the tools panel is collapsed and the library documents tab is
            // selected. Any other case returns here.
            bool b = args.MySectionInfo.IsStepSection || args.MySectionInfo.MyContent.MyEntry == null || (args.MySectionInfo.MyContent.MyEntry.MyDocument.LibTitle ?? "") == "" || toolsPanel.Expanded;
            if (b)
                return;
            if (toolsTabs.SelectedTab == tabItemLibDocs)
            {
                displayLibDocs.RefreshLibDocPanel(tc);
            }
        }
        #endregion
        #region Tag panel events
        private void infotabTags_Click(object sender, EventArgs e)
        {
            infoPanel.Expanded = true;
            infoTabs.SelectedTab = infotabTags;
            // Gives the tags panel the selected edit item, or null when no step tab is selected,
            // along with the selected working draft.
            displayTags.MyEditItem = SelectedStepTabPanel == null ? null : SelectedStepTabPanel.MyStepPanel.SelectedEditItem;
            displayTags.Mydvi = SelectedDVI;
        }
        private void infotabBookMarks_Click(object sender, EventArgs e)
        {
            infoPanel.Expanded = true;
            // Selects the Tags tab and sets its edit item, leaving the panel's working draft
            // unchanged.
            infoTabs.SelectedTab = infotabTags;
            displayTags.MyEditItem = SelectedStepTabPanel == null ? null : SelectedStepTabPanel.MyStepPanel.SelectedEditItem;
        }
        #endregion
        #region Contained Tab Control Events
        private void tc_WordSectionClose(object sender, WordSectionEventArgs args)
        {
            // Only Word sections have a Word item to close, so step sections are ignored.
            if (!args.MySectionInfo.IsStepSection)
                tc.CloseWordItem(args.MySectionInfo);
        }
        private void tc_WordSectionDeleted(object sender, WordSectionEventArgs args)
        {
            // Uses the same test as tv_WordSectionDeleted: return unless this is a Word section
            // with a library title and the tools panel is collapsed.
            bool b = args.MySectionInfo.IsStepSection || args.MySectionInfo.MyContent.MyEntry == null || (args.MySectionInfo.MyContent.MyEntry.MyDocument.LibTitle ?? "") == "" || toolsPanel.Expanded;
            if (b)
                return;
            if (toolsTabs.SelectedTab == tabItemLibDocs)
            {
                displayLibDocs.RefreshLibDocPanel(tc);
            }
        }
        private void tc_ItemPasted(object sender, obvolorTreeItemInfoPasteEventArgs args)
        {
            // A library document refresh is needed only when a pasted section carries a library
            // document and that tab is showing. The change history is refreshed after every paste.
            if (toolsTabs.SelectedTab == tabItemLibDocs && args.MyItemInfo.IsSection)
            {
                SectionInfo si = args.MyItemInfo as SectionInfo;
                if (si != null && si.MyContent.MyEntry != null && (si.MyContent.MyEntry.MyDocument.LibTitle ?? "") != "")
                    displayLibDocs.RefreshLibDocPanel(tc);
            }
            displayHistory.RefreshChangeList();
        }
        /// <summary>
        /// Opens the side panel named by args.PanelTabName. Nothing happens when no working draft
        /// is selected, and unknown names are ignored.
        /// </summary>
        private void tc_PanelTabDisplay(object sender, StepPanelTabDisplayEventArgs args)
        {
            if (_SelectedDVI == null)
                return;
            if (args.PanelTabName == "Bookmarks")
            {
                toolsPanel.Expanded = true;
                toolsTabs.SelectedTab = toolsTabBookMarks;
                // The current item is bookmarked only while the Find/Replace dialog is hidden.
                if (_CurrentItem != null && !dlgFindReplace.Visible)
                    displayBookMarks.AddBookMark(_CurrentItem);
	        }
            else if (args.PanelTabName == "Global Search")
            {
                toolsPanel.Expanded = true;
                toolsTabs.SelectedTab = toolstabResults;
            }
            else if (args.PanelTabName == "LibDocs")
            {
                toolsPanel.Expanded = true;
                toolsTabs.SelectedTab = tabItemLibDocs;
                // Clicking the tab raises its click event, so the panel refreshes just as it would
                // after a user click.
                toolsTabs.SelectedTab.PerformClick();
            }
            else if (args.PanelTabName == "Annots")
            {
                epAnnotations.Expanded = true;
            }
            else if (args.PanelTabName == "Change Step Type")
            {
                infoPanel.Expanded = true;
                infoTabs.SelectedTab = infotabTags;
                displayTags.HighlightChangeStep();
            }
            else if (args.PanelTabName == "Change Image Size")
            {
                infoPanel.Expanded = true;
                infoTabs.SelectedTab = infotabTags;
                displayTags.FocusOnImageSize();
            }
            else if (args.PanelTabName == "FndRpl")
            {
                // The dialog's InApproved flag is set from the working draft's VersionType, and
                // the dialog is given the selected edit item, or null when no step tab is
                // selected.
                dlgFindReplace.InApproved = _SelectedDVI != null && _SelectedDVI.VersionType == 127;
                dlgFindReplace.Mydocversion = _SelectedDVI;
                dlgFindReplace.MyEditItem = tc.SelectedDisplayTabItem == null || tc.SelectedDisplayTabItem.MyStepTabPanel == null ? null : tc.SelectedDisplayTabItem.MyStepTabPanel.SelectedEditItem;
                dlgFindReplace.Visible = true;
                dlgFindReplace.MyDisplayBookMarks = displayBookMarks;
                dlgFindReplace.SetFocusToTextBox();
            }
            else if (args.PanelTabName == "SpellChecker")
            {
                SpellChecker.MyEditItem = tc.SelectedDisplayTabItem == null || tc.SelectedDisplayTabItem.MyStepTabPanel == null ? null : tc.SelectedDisplayTabItem.MyStepTabPanel.SelectedEditItem;
                SpellChecker.DoSpellCheck();
            }
            else if (args.PanelTabName == "DisplayROUpdateROFST")
            {
                // Clearing the cached field makes the SelectedROFst getter fetch the RO data
                // again, so the panel picks up the updated RO file.
                _SelectedROFst = null;
                displayRO.MyROFST = SelectedROFst;
                displayRO.MyROFSTLookup = SelectedROFst.GetROFSTLookup(SelectedDVI);
                displayRO.RefreshRoTree();
                if (SelectedDVI != null)
                {
                    // Search and reports take their lookup from the working draft's first
                    // association.
                    displaySearch1.MyROFSTLookup = SelectedDVI.DocVersionAssociations[0].MyROFst.GetROFSTLookup(SelectedDVI);
                    displayReports.MyROFSTLookup = SelectedDVI.DocVersionAssociations[0].MyROFst.GetROFSTLookup(SelectedDVI);
                }
            }
        }
        /// <summary>
        /// Keeps the tree and panels matched to the newly selected tab. For a procedure tab, the
        /// tree is moved when nothing is selected, when a section is selected, or when the
        /// selection belongs to another procedure. For any other tab, the tree moves when the
        /// selected item differs from the tab's item.
        /// </summary>
        private void tc_SelectedDisplayTabItemChanged(object sender, EventArgs args)
        {
            ItemInfo iiSelected = tv.SelectedNode == null ? null : (tv.SelectedNode as VETreeNode).VEObject as ItemInfo;
            if (tc.SelectedDisplayTabItem == null)
                return;
            if (tc.SelectedDisplayTabItem.MyItemInfo == null)
                return;
            if (tc.SelectedDisplayTabItem.MyItemInfo.IsProcedure)
            {
                if (iiSelected == null || iiSelected.IsSection || tc.SelectedDisplayTabItem.MyItemInfo.ItemID != iiSelected.MyProcedure.ItemID)
                    tv.AdjustTree(tc.SelectedDisplayTabItem.MyItemInfo);
            }
            else
            {
                if (iiSelected == null || tc.SelectedDisplayTabItem.MyItemInfo.ItemID != iiSelected.ItemID)
                    tv.AdjustTree(tc.SelectedDisplayTabItem.MyItemInfo);
            }
            // The change id, caption, applicability, foldout, RO lookup and user label are all
            // reset for the new tab.
            tc.HandleChangeId(tc.SelectedDisplayTabItem.MyItemInfo, tc.SelectedDisplayTabItem);
            SetCaption(tv.SelectedNode as VETreeNode);
            displayApplicability.MyDisplayTabItem = tc.SelectedDisplayTabItem;
            displayFoldoutMaint.MyItemInfo = tc.SelectedDisplayTabItem.MyItemInfo;
            // The RO lookup is replaced only when the working draft has at least one association.
            if (tc.SelectedDisplayTabItem.MyItemInfo.MyDocVersion.DocVersionAssociationCount > 0)
                displayRO.MyROFSTLookup = tc.SelectedDisplayTabItem.MyItemInfo.MyDocVersion.DocVersionAssociations[0].MyROFst.GetROFSTLookup(tc.SelectedDisplayTabItem.MyItemInfo.MyDocVersion);
            lblUser.Text = tc.SelectedDisplayTabItem.MyUserRole;
            // Printing is hidden for working drafts with more than one unit. For example,
            // MultiUnitCount 2 hides the button, while 0 or 1 shows it.
            if (tc.SelectedDisplayTabItem.MyItemInfo.MyDocVersion.MultiUnitCount > 1)
                btnPrint.Visible = false;
            else
                btnPrint.Visible = true;
            if (tc.SelectedDisplayTabItem != null && tc.SelectedDisplayTabItem.MyStepTabPanel != null)
            {
                StepPanel sp = tc.SelectedDisplayTabItem.MyStepTabPanel.MyStepPanel;
                // Re-enables the ribbon buttons and menus of the step panel in the selected tab.
                if (sp != null)
                    sp.MyStepTabPanel.MyStepTabRibbon.SetButtonAndMenuEnabling(true);
            }             
        }
        private void tc_StepPanelModeChange(object sender, StepRTBModeChangeEventArgs args)
        {
            // Any mode other than Edit is shown as "View", and the Find/Replace dialog's replace
            // tab is toggled to match the mode.
            lblEditView.Text = args.ViewMode == E_ViewMode.Edit ? "Edit" : "View";
            dlgFindReplace.ToggleReplaceTab(args.ViewMode);
        }
        #endregion

        #region Controls
        /// <summary>
        /// These three properties pass straight through to the bottom progress bar.
        /// </summary>
        public int ProgBarMax { get { return bottomProgBar.Maximum; } set { bottomProgBar.Maximum = value; } }
        public int ProgBarValue { get { return bottomProgBar.Value; } set { bottomProgBar.Value = value; } }
        /// <summary>
        /// Setting the text also turns on the bar's text display, so even an empty string leaves
        /// the text shown.
        /// </summary>
        public string ProgBarText { get { return bottomProgBar.Text; } set { bottomProgBar.TextVisible = true; bottomProgBar.Text = value; } }
        #endregion
    }
}
