/*
 * Event handlers and helpers for a document-version properties form, covering referenced-object
 * (RO) database association and value refresh, print defaults, format choice, applicability
 * entries and enhanced-document links. Refreshing RO values walks the version's RO.FST
 * associations and opens the shared writer swROUpdate. It then subscribes two handlers for the
 * length of one RefreshROFst call: one logs changed RO text to that writer and the other rebuilds
 * RO table grids. The progress helpers drive an optional ProgressBarItem and do nothing when none
 * is set. Many handlers check the shared _Initializing flag, so changes made by code are not
 * treated as user choices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    public partial class frmVersionsProperties : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Refreshes RO values for each RO.FST association of the version, logging each change to
        /// the results file named by ROFstInfo.ROUpdateResultsPath.
        /// </summary>
        void ppBtnUpRoVals_Click(object sender, EventArgs e)
        {
            InitialProgressBarMessage = "Updating ROs";
            // With no association there is no RO.FST to refresh from, so only a message box is
            // shown.
            if (this._DocVersionConfig.MyDocVersion.DocVersionAssociations.Count < 1)
            {
                MessageBox.Show("Error Updating ro.fst.", "No associated ro.fst");
            }
            else
            {
                foreach (DocVersionAssociation d in _DocVersionConfig.MyDocVersion.DocVersionAssociations)
                {
                    // Each association carries the id of its RO database, whose folder must hold
                    // RO.FST.
                    RODbInfo rodbi = RODbInfo.Get(d.ROFst_RODbID);

                    string file = rodbi.FolderPath + "\\RO.FST";
                    if (!File.Exists(file))
                    {
                        FinalProgressBarMessage = "No existing RO.FST";
                        MessageBox.Show("No existing ro.fst in path " + rodbi.FolderPath + ". Check for invalid path", "No existing RO.FST");
                        // Ends the loop, so associations after the one with a missing file are not
                        // refreshed.
                        break;
                    }

                    Cursor = Cursors.WaitCursor;
                    // The writer is stored in a field because ContentInfo_StaticContentInfoChange
                    // writes to it while RefreshROFst runs.
                    swROUpdate = new StreamWriter(ROFstInfo.ROUpdateResultsPath(_DocVersionConfig.MyDocVersion.MyDocVersionInfo));
   
                    // The handlers are attached only around RefreshROFst; detaching with a new
                    // delegate works because delegates compare equal when their target and method
                    // match.
                    ContentInfo.StaticContentInfoChange += new StaticContentInfoEvent(ContentInfo_StaticContentInfoChange);
                    SelectedROFst.ROTableUpdate += new ROFstInfoROTableUpdateEvent(roFstInfo_ROTableUpdate);
                    // DoProgressBarRefresh is passed as the progress callback, so the form's bar
                    // tracks the refresh.
                    ROFstInfo temprofstinfo = ROFstInfo.RefreshROFst(rodbi, d, _DocVersionConfig.MyDocVersion, SelectedROFst, DoProgressBarRefresh, null);
                    swROUpdate.Close();

                    ContentInfo.StaticContentInfoChange -= new StaticContentInfoEvent(ContentInfo_StaticContentInfoChange);
                    SelectedROFst.ROTableUpdate -= new ROFstInfoROTableUpdateEvent(roFstInfo_ROTableUpdate);

                    // The button stays enabled while the last refresh is not marked complete or a
                    // newer RO.FST exists; for example, completed and not newer gives false, which
                    // greys it out.
                    ppBtnUpRoVals.Enabled = (!_DocVersionConfig.MyDocVersion.ROfstLastCompleted || _DocVersionConfig.MyDocVersion.NewerRoFst);
                    
                    Cursor = Cursors.Default;
                }

                FinalProgressBarMessage = "ROs values updated";
            }
        }

        /// <summary>
        /// Writes one log entry per changed RO: {1} is the item's short path, {4} its ItemID, {2}
        /// and {3} the old and new text, and {0} a line break, so each entry ends with a blank
        /// line.
        /// </summary>
        void ContentInfo_StaticContentInfoChange(object sender, StaticContentInfoEventArgs args)
        {
            // Only RO changes are logged
            if (args.Type == "RO")
                swROUpdate.Write("Fixed Referenced Object for {1}({4}){0}Old Text: {2}{0}New Text: {3}{0}{0}", Environment.NewLine, (sender as ItemInfo).ShortPath, args.OldValue, args.NewValue, (sender as ItemInfo).ItemID);
        }

        /// <summary>
        /// May be left null; every progress helper below then returns without doing anything.
        /// </summary>
        public DevComponents.DotNetBar.ProgressBarItem ProgressBar { get { return _ProgressBar; } set { _ProgressBar = value; } }
        /// <summary>
        /// Maximum is assigned before Value, so a call such as (150, 200, text) grows the range
        /// from the 100 set by InitialProgressBarMessage before the value is applied; DoEvents lets
        /// the bar repaint while the work runs on the UI thread.
        /// </summary>
        private void DoProgressBarRefresh(int value, int max, string text)
        {
            if (ProgressBar == null) return;
            ProgressBar.Maximum = max;
            ProgressBar.Value = value;
            ProgressBar.Text = text;
            Application.DoEvents();
        }
        /// <summary>
        /// Write-only property that resets the bar to 0 of 100 and shows the given text.
        /// </summary>
        private string InitialProgressBarMessage
        {
            set
            {
                if (ProgressBar == null) return;
                ProgressBar.Value = 0;
                ProgressBar.Maximum = 100;
                ProgressBar.Text = value;
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Write-only property that fills the bar (100 of 100) and shows the given text.
        /// </summary>
        private string FinalProgressBarMessage
        {
            set
            {
                if (ProgressBar == null) return;
                ProgressBar.Maximum = 100;
                ProgressBar.Value = 100;
                ProgressBar.Text = value;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Rebuilds an RO table grid from new RO text while keeping the old grid's ROID and RODbId,
        /// and returns the searchable text at index 0 and the grid XML at index 1.
        /// </summary>
        public List<string> roFstInfo_ROTableUpdate(object sender, WELDAZA.CSLA.Library.ROFstInfoROTableUpdateEventArgs args)
        {
            string newGridXml = null;
            string newSearchText = null;
            // Attempt at influencing the layout of the new RO - to modify and save the old one.
            using (Jaldalin.Controls.Library.ObvolorFlexGrid g = new Jaldalin.Controls.Library.ObvolorFlexGrid())
            {
                using (StringReader sr = new System.IO.StringReader(args.OldGridXml))
                {
                    // The old XML is loaded only to recover the RO identifiers that Clear would
                    // otherwise lose.
                    g.ReadXml(sr);
                    g.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross; 
                    sr.Close();
                }
                string roid = g.ROID;
                int rodbid = g.RODbId;
                Font f = g.Font;
                // Clear empties the grid so the table is built from args.ROText alone; the saved
                // ROID and RODbId are written back afterwards.
                g.Clear();
                g.ParseTableFromText(args.ROText, GridLinePattern.Bold);
                g.AutoSizeCols();
                g.AutoSizeRows();
                // Cells are converted to RTF after sizing; the grid is then flagged as an RO table
                // before its XML is written.
                g.MakeRTFcells();
                g.RODbId = rodbid;
                g.ROID = roid;
                g.IsRoTable = true;
                using (StringWriter sw = new System.IO.StringWriter())
                {
                    g.WriteXml(sw);
                    newGridXml = sw.GetStringBuilder().ToString();
                    sw.Close();
                }
                // The searchable text is taken from the same rebuilt grid, so it matches the XML
                // returned with it.
                newSearchText = g.GetSearchableText();
            }
            List<string> ret = new List<string>();
            ret.Add(newSearchText);
            ret.Add(newGridXml); // for some reason XML needs to be last...
            return ret;
        }

        void ppBtnResetRoVals_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Associates the version with the RO database chosen in the combo box and swaps the combo
        /// for a read-only text box.
        /// </summary>
        void cmbRoDb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips selection changes made by code during setup.
            if (_Initializing) 
                return;

            // Get list of RO-FST's that could possibly be used with this SimpleConfig.
            RODbInfoList roDbList = RODbInfoList.Get();
            
            // Based upon the selected RO-FST in the combo box find the appropriate RODbInfo.
            RODbInfo rodbi = roDbList[cmbRoDb.SelectedIndex];

            ROFstInfo roi = null;

            // Get the largest instance of an RO-FST in this RODB.
            foreach (ROFstInfo tmp in rodbi.RODbROFsts)
                if (roi == null || tmp.ROFstID > roi.ROFstID) roi = tmp;

            if (roi != null )
            {
                // The editable ROFst is only needed to add the association, so it is disposed
                // right after.
                using (ROFst _myROFst = roi.Get())
                {
                    _DocVersionConfig.MyDocVersion.DocVersionAssociations.Add(_myROFst);
                }
                // Once an association exists the combo and browse button are hidden and the
                // database name and folder are shown instead.
                cmbRoDb.Visible = ppBtnRoDbBrowse.Visible = false;
                btnRoDbProperties.Visible = tbRoDb.Visible = true;
                tbRoDb.Text = string.Format("{0} ({1})", roi.MyRODb.ROName, roi.MyRODb.FolderPath);
            }
            else  // Selected ro.fst, no file???
            {
                // With no RO.FST recorded for this database, one is added from its folder; a null
                // result sends the user to the database properties dialog.
                ROFstInfo roFstInfo = ROFstInfo.AddRoFst(rodbi, _DocVersionConfig.MyDocVersion, DoProgressBarRefresh);
                if (roFstInfo == null)
                {
                    MessageBox.Show("Invalid ro fst directory, use the Property dialog to fix directory path to ro.fst.");

                    frmRODbProperties f = new frmRODbProperties(this._DocVersionConfig.MyDocVersion, rodbi);
                    f.ProgressBar = ProgressBar;
                    // Cancelling returns early and leaves the combo box visible for another
                    // choice.
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        tbRoDb.Text = string.Format("{0} ({1})", SelectedROFst.MyRODb.ROName, SelectedROFst.MyRODb.FolderPath);
                        ppBtnUpRoVals.Enabled = (!_DocVersionConfig.MyDocVersion.ROfstLastCompleted || _DocVersionConfig.MyDocVersion.NewerRoFst);
                    }
                    else return;
                }
                cmbRoDb.Visible = ppBtnRoDbBrowse.Visible = false;
                btnRoDbProperties.Visible = tbRoDb.Visible = true;
                if (roFstInfo != null)
                    tbRoDb.Text = string.Format("{0} ({1})", roFstInfo.MyRODb.ROName, roFstInfo.MyRODb.FolderPath);
            }
        }

        /// <summary>
        /// Opens the RO database properties dialog and, on OK, reloads the associations and shows
        /// either the linked database or a fresh list to pick from.
        /// </summary>
        void ppBtnRoDbBrowse_Click(object sender, EventArgs e)
        {
            frmRODbProperties f = new frmRODbProperties(_DocVersionConfig.MyDocVersion, (SelectedROFst == null) ? null : SelectedROFst.MyRODb);
            f.ParentLocation = this.Location;

            if (f.ShowDialog() == DialogResult.OK)
            {
                // Don't refresh the RoDb list if we are disassociating...
                cmbRoDb.Items.Clear();
                // The associations are reset so the count below reflects whatever the dialog
                // changed.
                _DocVersionConfig.MyDocVersion.Reset_DocVersionAssociations();
                if (_DocVersionConfig.MyDocVersion.DocVersionAssociations != null &&
                    _DocVersionConfig.MyDocVersion.DocVersionAssociationCount > 0)
                {
                    cmbRoDb.Visible = ppBtnRoDbBrowse.Visible = false;
                    btnRoDbProperties.Visible = tbRoDb.Visible = true;
                    tbRoDb.Text = string.Format("{0} ({1})", SelectedROFst.MyRODb.ROName, SelectedROFst.MyRODb.FolderPath);
                }
                else
                {

                    // The cached database list is reset so databases added in the dialog appear in
                    // the combo.
                    RODbInfoList.Reset();
                    int index = -1;
                    // The previously linked database id is kept so the same entry can be
                    // preselected; -1 matches no database.
                    int RODbId = (SelectedROFst == null) ? -1 : SelectedROFst.RODbID;
                    foreach (RODbInfo rodbi in RODbInfoList.Get())
                    {
                        int ind = cmbRoDb.Items.Add(rodbi.ROName + " (" + rodbi.FolderPath + ")");
                        if (rodbi.RODbID == RODbId) index = ind;
                    }
                    // Setting a non-negative index raises SelectedIndexChanged, which runs
                    // cmbRoDb_SelectedIndexChanged and links that database unless _Initializing is
                    // set.
                    if (cmbRoDb.Items.Count > 0)
                        cmbRoDb.SelectedIndex = index;
                }
            }
        }

        void ppBtnPDFLoc_Click(object sender, EventArgs e)
        {
            // The browser opens at the current PDF folder; cancelling leaves the text unchanged.
            PDFLocationBrowserDialog.SelectedPath = this.ppTxtBxPDFLoc.Text;
            DialogResult pdfloc = this.PDFLocationBrowserDialog.ShowDialog();
            if (pdfloc == DialogResult.OK)
                this.ppTxtBxPDFLoc.Text = this.PDFLocationBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Restores the first change-bar user message to its default and hides the default label
        /// and button; nothing happens if it already matches.
        /// </summary>
        private void ppBtnDefCbTxt1_Click(object sender, EventArgs e)
        {
            if (_DefaultChgBarUsrMsg1 != _DocVersionConfig.Print_UserCBMess1)
            {
                _DocVersionConfig.Print_UserCBMess1 = _DefaultChgBarUsrMsg1;
                ppLblChgBarUserMsgOneDefault.Visible = false;
                ppBtnDefCbTxt1.Visible = false;
            }
        }

        /// <summary>
        /// Same as ppBtnDefCbTxt1_Click for the second change-bar user message.
        /// </summary>
        private void ppBtnDefCbTxt2_Click(object sender, EventArgs e)
        {
            if (_DefaultChgBarUsrMsg2 != _DocVersionConfig.Print_UserCBMess2)
            {
                _DocVersionConfig.Print_UserCBMess2 = _DefaultChgBarUsrMsg2;
                ppLblChgBarUserMsgTwoDefault.Visible = false;
                ppBtnDefCbTxt2.Visible = false;
            }
        }

        /// <summary>
        /// Always restores the default duplex setting, writing it to the config through the check
        /// box.
        /// </summary>
        void ppBtnDeftDisAutoDuplx_Click(object sender, EventArgs e)
        {
            ppChbxDisAutoDuplex.Checked = _DefaultDisableDuplex;
            _DocVersionConfig.Print_DisableDuplex = ppChbxDisAutoDuplex.Checked;
            ppBtnDeftDisAutoDuplx.Visible = false;
            ppLblAutoDuplexDefault.Visible = false;
        }

        private void frmVersionsProperties_Shown(object sender, EventArgs e)
        {
            ppRTxtName.Focus();
        }

        private void ppRTxtName_Leave(object sender, EventArgs e)
        {
            // Only warns; focus still moves on and the blank name is kept.
            if (ppRTxtName.Text == null || ppRTxtName.Text == "")
            {
                MessageBox.Show("Cannot have a blank Name.");
            }
        }

        void ppCmbxFormat_DropDown(object sender, EventArgs e)
        {
            // Setting _Initializing makes the SelectedIndexChanged raised by the assignment below
            // only update visibility, without clicking the default button.
            _Initializing = true;
            if (ppCmbxFormat.SelectedIndex == -1)
                ppCmbxFormat.SelectedValue = _DefaultFormatName;
            _Initializing = false;
        }

        void ppCmbxFormat_DropDownClosed(object sender, EventArgs e)
        {
            // Choosing the default format from the list acts like pressing the default button and
            // then moves focus to the change bar type.
            if ((string)ppCmbxFormat.SelectedValue == _DefaultFormatName)
            {
                ppBtnDefaultFmt.PerformClick();
                ppCmbxChangeBarType.Focus();
            }
        }
        void ppCmbxFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_Initializing)
            {
                // While _Initializing is set, only the visibility of the default button and label
                // is updated.
                ppBtnDefaultFmt.Visible = ppCmbxFormat.SelectedValue != null && ppCmbxFormat.SelectedIndex != -1;
                ppLblFormatDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefaultFmt.Visible;
            }
            else
            {
                // _InitialIndex takes the first index seen outside initialization, but only while
                // it still holds a value below -1.
                if (_InitialIndex < -1) _InitialIndex = ppCmbxFormat.SelectedIndex;
                // Selecting the default format by name is turned into a click of the default
                // button.
                if (ppCmbxFormat.SelectedIndex != -1 && _DefaultFormatName != null && _DefaultFormatName.Equals(ppCmbxFormat.SelectedValue))
                {
                    ppBtnDefaultFmt.Focus();
                    ppBtnDefaultFmt.PerformClick();
                }
                ppBtnDefaultFmt.Visible = ppCmbxFormat.SelectedValue != null && ppCmbxFormat.SelectedIndex != -1;
                // The default label shows only when default settings are shown and the default
                // button is visible.
                ppLblFormatDefault.Visible = ppCbShwDefSettings.Checked && ppBtnDefaultFmt.Visible;
            }
        }

        private void btnApplicability_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiApplicability, btnApplicability);
        }

        private void lbApplicabilities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbApplicabilities.SelectedIndex > -1)
            {
                // The detail binding follows the current applicability in bsApples.
                bsMiniApple.DataSource = bsApples.Current as MiniConfig;
                btnDelApple.Enabled = true;
            }
        }

        private void btnNewApple_Click(object sender, EventArgs e)
        {
            MiniConfig apple = new MiniConfig();
            apple.Name = "New Applicability";
            if (_Apples == null)
                _Apples = new List<MiniConfig>();
            _Apples.Add(apple);
            // A List raises no change events, so the binding source is cleared and rebound to show
            // the added entry.
            bsApples.DataSource = null;
            bsApples.DataSource = _Apples;
            lbApplicabilities.SelectedItem = apple;
        }

        private void btnDelApple_Click(object sender, EventArgs e)
        {
            MiniConfig apple = bsApples.Current as MiniConfig;
            if (apple == null) return;
            // Only Yes deletes; No and Cancel leave the list unchanged.
            if (MessageBox.Show(String.Format("Are you sure you want to delete {0}", apple.Name), "Confirm Delete", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (_DeletedApples == null)
                    _DeletedApples = new List<MiniConfig>();
                // Deleted entries are kept in _DeletedApples rather than dropped, so they stay
                // available after removal from _Apples.
                _DeletedApples.Add(apple);
                _Apples.Remove(apple);
                bsApples.DataSource = null;
                bsApples.DataSource = _Apples;
                btnDelApple.Enabled = _Apples.Count > 0; // with none left there is nothing to delete
            }
        }

        private void btnPhoneList_Click(object sender, EventArgs e)
        {
            dlgPhoneList dlgPL = new dlgPhoneList(_DocVersionConfig);
            dlgPL.ShowDialog();
        }

        private void btnEnhanced_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(tiEnhanced, btnEnhanced);
        }

        private void lbEnhanced_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored during setup and while a new entry is being built, so btnNewEnh_Click
            // controls the binding itself.
            if (!_Initializing && lbEnhanced.SelectedIndex > -1 && !doingNew)
            {
                bsMiniEnhanced.DataSource = bsEnhanced.Current as EnhancedMiniConfig;
                // The combo index is synced to the list only when the combo has enough items; with
                // 3 list entries and 2 combo items it is left alone.
                if (cbxEnhVersions.Items.Count >= lbEnhanced.Items.Count)
                    cbxEnhVersions.SelectedIndex = lbEnhanced.SelectedIndex;
            }
        }

        /// <summary>
        /// Adds one enhanced entry with the next Type number and fills the list of document
        /// versions it may link to.
        /// </summary>
        private void btnNewEnh_Click(object sender, EventArgs e)
        {
            _Initializing = true;
            doingNew = true;
            EnhancedMiniConfig cfg = new EnhancedMiniConfig();
            cfg.Name = "New Enhanced";
            // Type is one more than the largest existing type; types 1 and 2 give 3, and with no
            // enhanced documents it is 1.
            int maxType = -1;
            if (_DocVersionConfig.MyEnhancedDocuments != null && _DocVersionConfig.MyEnhancedDocuments.Count > 0)
            {
                foreach (DVEnhancedDocument dve in _DocVersionConfig.MyEnhancedDocuments)
                {
                    maxType = Math.Max(maxType, dve.Type);
                }
            }
            if (maxType < 0)
                maxType = 1;
            else
                maxType++;
            cfg.Type = maxType.ToString();
            if (_Enhanced == null)
                _Enhanced = new List<EnhancedMiniConfig>();
            _Enhanced.Add(cfg);
            bsEnhanced.DataSource = null;
            bsEnhanced.DataSource = _Enhanced;

            // Now Update list of possible Enhanced Versions to Choose
            cbxEnhVersions.Items.Clear();
            // NewEnhVersions is kept parallel to the combo items, so combo index i refers to
            // NewEnhVersions[i].
            NewEnhVersions.Clear();
            DocVersionInfoList dvil = DocVersionInfoList.GetNonEnhancedDocVersions();
            foreach (DocVersionInfo dvi in dvil)
            {
                if (dvi.VersionID == _DocVersionConfig.MyDocVersion.VersionID)
                    continue; // Don't want to show current Document Version

                // Only versions whose format purchase options include Mod1 or Mod2 are offered.
                if ((dvi.ActiveFormat.PlantFormat.FormatData.PurchaseOptions.Value & E_PurchaseOptions.Mod1) == E_PurchaseOptions.Mod1
                    || (dvi.ActiveFormat.PlantFormat.FormatData.PurchaseOptions.Value & E_PurchaseOptions.Mod2) == E_PurchaseOptions.Mod2)
                {
                    NewEnhVersions.Add(dvi);
                    cbxEnhVersions.Items.Add(dvi.SearchDVPath);
                }
            }
            // With no candidates the combo is disabled and nothing is selected.
            if (cbxEnhVersions.Items.Count > 0)
            {
                cbxEnhVersions.Enabled = true;
                cbxEnhVersions.SelectedIndex = 0;
            }
            else
                cbxEnhVersions.Enabled = false;

            bsMiniEnhanced.DataSource = cfg;
            lbEnhanced.SelectedItem = cfg;

            // The Type of a new entry keeps its default value.
            tbEnhType.Enabled = false;
            // The New button is disabled, and doingNew stays true, so only one new entry is built
            // at a time.
            btnNewEnh.Enabled = false;
            _Initializing = false;
        }

        /// <summary>
        /// Only sets _EnhNeedToUnlink; answering No does not clear a flag set by an earlier Yes.
        /// </summary>
        private void btnUnlinkDocVersion_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you want to Unlink? Your documents will no longer link to Enhanced.  NOTE that this processing occurs when 'OK' button is selected!", "Unlink", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _EnhNeedToUnlink = true;
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
