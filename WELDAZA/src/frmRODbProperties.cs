/*
 * Edits an RO database record or creates a new one, then closes with DialogResult.OK once the
 * change is saved. The constructor records the record's original name and folder path, and null
 * originals send the OK click to the creation branch. Load fills the fields, and with no record it
 * opens a folder picker at once. OK is enabled only after the path text changes. During creation,
 * RO.FST loading reports progress through DoProgressBarRefresh and the optional ProgressBar.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using Jaldalin.Controls.Library;

namespace WELDAZA
{
    public partial class frmRODbProperties : Form
    {
        #region Defs

        DevComponents.DotNetBar.ProgressBarItem _ProgressBar = null;

        private System.Drawing.Point _ParentLocation;
        private RODbInfo _roDbInfo;
        private string _origROName;
        private string _origFolderPath;
        private DocVersion _docVersion;
        /// <summary>
        /// May stay null; every progress member below then returns without doing anything.
        /// </summary>
        public DevComponents.DotNetBar.ProgressBarItem ProgressBar { get { return _ProgressBar; } set { _ProgressBar = value; } }

        /// <summary>
        /// Passed as the ROFstInfoProgressBarRefresh callback during creation. Application.DoEvents
        /// lets pending window messages run so the bar repaints inside the long call.
        /// </summary>
        void DoProgressBarRefresh(int value, int max, string text)
        {
            if (ProgressBar == null) return;
            ProgressBar.Value = value;
            ProgressBar.Maximum = max;
            ProgressBar.Text = text;
            Application.DoEvents();
        }

        /// <summary>
        /// Fills the bar completely (100 of 100) and shows the text; FinalProgressBarMessage below
        /// does the same.
        /// </summary>
        string InitialProgressBarMessage { set { if (ProgressBar == null) return; ProgressBar.Value = 100; ProgressBar.Maximum = 100; ProgressBar.Text = value; Application.DoEvents(); } }
        string FinalProgressBarMessage { set { if (ProgressBar == null) return; ProgressBar.Value = 100; ProgressBar.Maximum = 100; ProgressBar.Text = value; Application.DoEvents(); } }
        public System.Drawing.Point ParentLocation { get { return _ParentLocation; } set { _ParentLocation = value; } }

        #endregion

        #region Form Standard Events
        public frmRODbProperties(DocVersion docVersion, RODbInfo roDbInfo)
        {
            _roDbInfo = roDbInfo;
            _docVersion = docVersion;
            InitializeComponent();
            // Captured once, after InitializeComponent, so later edits to the text boxes can be
            // compared against them; both stay null for a new record.
            _origROName = _roDbInfo == null ? null : _roDbInfo.ROName;
            _origFolderPath = _roDbInfo == null ? null : _roDbInfo.FolderPath;

            // Load sets this again; only a change to the path text enables OK.
            ppBtnOk.Enabled = false;

           
            
        } 
        #endregion

        #region Button Events

        private void ppBtnFldrDlg_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbDlg = new System.Windows.Forms.FolderBrowserDialog();
            // The picker opens at the current path, and the box is left as it was if the user
            // cancels.
            fbDlg.SelectedPath = ppTxtPath.Text;
            if (fbDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ppTxtPath.Text = fbDlg.SelectedPath;
            }
        }

        private void ppBtnOk_Click(object sender, EventArgs e)
        {

            // Update
            if (_origROName != null && _origFolderPath != null && (_origROName != ppRTxtName.Text || _origFolderPath != ppTxtPath.Text))
            {
                if (!System.IO.Directory.Exists(ppTxtPath.Text))
                    MessageBox.Show(ppTxtPath.Text, "Invalid Directory for RO Database");
                else if (!System.IO.File.Exists(ppTxtPath.Text + "\\RO.FST"))
                    MessageBox.Show(ppTxtPath.Text, "Ro.Fst Doesn't Exist");
                else
                {
                    // Loads the editable record by the ID of the RODbInfo given to the
                    // constructor.
                    RODb roDb = RODb.GetJustRoDb(_roDbInfo.RODbID);
                    if (_origROName != ppRTxtName.Text) roDb.ROName = ppRTxtName.Text;
                    if (_origFolderPath != ppTxtPath.Text)
                    {
                        RODbInfoList roDbInfoList = RODbInfoList.Get();
                        foreach (RODbInfo lRODbInfo in roDbInfoList)
                        {
                            var roDbInfo = lRODbInfo;
                            // Folder paths are compared case-insensitively, so "C:\RO" matches
                            // "c:\ro". A change of case alone can therefore match the record being
                            // edited.
                            if (ppTxtPath.Text.ToUpper() == roDbInfo.FolderPath.ToUpper())
                            {
                                // The path belongs to another database under a different name
                                // (also compared case-insensitively), so the edit is refused.
                                if (ppRTxtName.Text.ToUpper() != roDbInfo.ROName.ToUpper())
                                {
                                    MessageBox.Show(
                                        string.Format("This path has been used for \"{0}\" Database", roDbInfo.ROName),
                                        "Previously Used RO Path", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                                ROFstInfoList roFstInfoList = ROFstInfoList.GetByRODbID(roDbInfo.RODbID);
                                // Keeps the ROFst with the latest DTS after 1900-01-01; on equal
                                // DTS values the first one listed wins. If none is later, the ID
                                // stays -1 and is still passed to ROFst.Get.
                                DateTime myMaxDTS = new DateTime(1900, 1, 1);
                                int myMaxROFstID = -1;
                                foreach (ROFstInfo roFstInfo in roFstInfoList)
                                    if (roFstInfo.DTS > myMaxDTS)
                                    {
                                        myMaxDTS = roFstInfo.DTS;
                                        myMaxROFstID = roFstInfo.ROFstID;
                                    }
                                // Only the first association of the document version is repointed,
                                // and the dialog closes without saving roDb.
                                _docVersion.DocVersionAssociations[0].MyROFst = ROFst.Get(myMaxROFstID);
                                _docVersion.Save(); // the draft's properties still edit and save it
                                DialogResult = DialogResult.OK;
                                Close();
                                return;
                            }
                        }
                        // Set only when no existing database uses this path.
                        roDb.FolderPath = ppTxtPath.Text;
                    }
                    try
                    {
                        // The object returned by Save is disposed at once. On failure the message
                        // is shown and the dialog stays open so the user can correct the input.
                        roDb.Save().Dispose();
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message);
                    }
                }
            }
            // New
            else
            {
                RODbInfoList lroDbInfoList = RODbInfoList.Get();
                foreach (RODbInfo lRODbInfo in lroDbInfoList)
                {
                    var _roDbInfo = lRODbInfo;
                    // Unlike the folder path check below, the description must match exactly,
                    // including case, to count as a duplicate.
                    if (ppRTxtName.Text == _roDbInfo.ROName)
                    {
                        MessageBox.Show("Create unique Description.", "Description is not unique");
                        return;
                    }
                    if (ppTxtPath.Text.ToUpper() == _roDbInfo.FolderPath.ToUpper())
                    {
                        MessageBox.Show("Specify unique Folder Path or cancel and select an existing RO Database from drop-down.", "Folder Path is not unique");
                        return;
                    }
                }
                // The duplicate checks above run first, so an empty entry is rejected only if no
                // stored record matches it.
                if (ppRTxtName.Text == null || ppRTxtName.Text == "")
                { MessageBox.Show("You must enter a Description."); return; }

                if (ppTxtPath.Text == null || ppTxtPath.Text == "")
                { MessageBox.Show("You must enter a Path."); return; }

                string fstFilePath = ppTxtPath.Text + @"\RO.FST";
                if (!System.IO.File.Exists(fstFilePath))
                {
                    MessageBox.Show("No existing ro.fst in path " + ppTxtPath.Text + ". Check for invalid path");
                    return;
                }

                // The RODbID of the new record is used on the next lines to fetch its RODbInfo and
                // to build the ROFst.
                RODb roDb = RODb.MakeRODb(ppRTxtName.Text, ppTxtPath.Text, "cstring", null);
                RODbInfoList.Reset(); // the list of RO databases (drop-down and checks above) is read again with this one
                RODbInfo roDbInfo = RODbInfo.Get(roDb.RODbID);
                roDb.Save().Dispose();
                // Loads the RO.FST for this database into the document version, reporting progress
                // through DoProgressBarRefresh.
                ROFstInfo lroFst = ROFstInfo.AddRoFst(roDbInfo, _docVersion, new ROFstInfoProgressBarRefresh(DoProgressBarRefresh));
                _docVersion.Save(); // the caller reads the associations again from the database, and still edits and saves the draft
                DialogResult = DialogResult.OK;
                Close();
            }
        } 
        #endregion

        #region Form Events

        private void frmRODbProperties_Load(object sender, EventArgs e)
        {
            // Places the dialog at the point set by the caller in ParentLocation.
            Location = ParentLocation;

            ppRTxtName.Text = _roDbInfo == null ? null : _roDbInfo.ROName;
            ppTxtPath.Text = _roDbInfo == null ? null : _roDbInfo.FolderPath;

            // With no record, a default RODbConfig supplies the extension and its source label.
            RODbConfig roDbConfig = _roDbInfo == null ? new RODbConfig() : new RODbConfig(_roDbInfo);
            ppTxtExt.Text = roDbConfig.GetDefaultGraphicExtension();
            ppLblGraphicFileExtLoc.Text = roDbConfig == null ? null : roDbConfig.GetDefaultGraphicExtensionLocation();

            ppBtnOk.Enabled = false;
            // For a new database the folder picker opens right away. If the chosen folder is
            // already registered, its description is copied so the duplicate checks can report it.
            if (_roDbInfo == null)
            {
                string mySelectedPath = null;
                System.Windows.Forms.FolderBrowserDialog fbDlg = new System.Windows.Forms.FolderBrowserDialog();
                fbDlg.RootFolder = System.Environment.SpecialFolder.MyComputer;
                fbDlg.SelectedPath = ppTxtPath.Text;
                if (fbDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    mySelectedPath = fbDlg.SelectedPath;
                    RODbInfoList _roDbInfoList = RODbInfoList.Get();
                    foreach (RODbInfo lRODbInfo in _roDbInfoList)
                    {
                        var _roDbInfo = lRODbInfo;
                        if (mySelectedPath.ToUpper() == _roDbInfo.FolderPath.ToUpper())
                        {
                            ppRTxtName.Text = _roDbInfo.ROName; break;
                        }
                    }
                    ppBtnOk.Enabled = true;
                }
                // If the picker is cancelled, this stays null and the path box is cleared, leaving
                // OK disabled.
                ppTxtPath.Text = mySelectedPath;
            }

            // Subscribed last so the text assignments made during Load do not toggle the OK
            // button.
            ppTxtPath.TextChanged += ppTxtPath_TextChanged; 
            

            
        }

        private void ppTxtPath_TextChanged(object sender, EventArgs e)
        {
            // For a new record the original is null, so any typed text (even clearing to "")
            // enables OK. For an existing one, typing the original path back disables it again.
            ppBtnOk.Enabled = _origFolderPath != ppTxtPath.Text;
        
        }
        #endregion

    }
}
