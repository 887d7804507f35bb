/*
 * Hosts an embedded ActiveX document editor (AxEDWord) in a docked tab panel and keeps the file it
 * edits in step with one document record. The constructor stores the tab control, item and edit
 * permission, then SetupDSO creates the editor plus a TransparentPanel overlay and opens the file
 * that MyDSOFile gives. If opening fails, SetupDSO can restore an earlier audited version or fall
 * back to an empty file, then formats the document and runs any pending search. Saving runs
 * SaveDirty (prompt), then SaveDSO (editor save), then SaveDSO_Phase2, which hands the text to
 * DSOFile.SaveFile. Entering the panel takes its view or edit mode from the matching procedure
 * panel, and CloseDSO saves if needed before disposing the editor.
 */
using AT.STO.UI.Win;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using log4net;
using log4net.Config;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using Jaldalin.Pipe.Library;
using LBWordLibrary;

namespace Jaldalin.Controls.Library
{
    public class DSOTabPanel : PanelDockContainer
    {
        /// <summary>
        /// One logger shared by every panel, named after this class.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region properties

        #region SearchString
        private string _SearchString;
        /// <summary>
        /// Setting this runs FindSearchString at once, so the editor must already be open;
        /// assigning null only stores it, because the search returns early on null.
        /// </summary>
        public string SearchString
        {
            get { return _SearchString; }
            set
            {
                _SearchString = value;
                FindSearchString();
            }
        }
        #endregion
        #region Count
        /// <summary>
        /// Number of panels whose editor SetupDSO created and CloseDSO has not yet closed. Opening
        /// three panels gives 3, closing one gives 2, and the next new panel then gets _MyCount 3.
        /// </summary>
        private static int _Count = 0;
        public static int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }
        public static int MSWordLimit = 10;
        #endregion
        #region MyDisplayTabItem
        private DisplayTabItem _MyDisplayTabItem;
        public DisplayTabItem MyDisplayTabItem
        {
            get { return _MyDisplayTabItem; }
            // Assigning null throws here, because the setter dereferences the value. The
            // hide-then-show pass runs on every assignment.
            set
            {
                _MyDisplayTabItem = value;
                MyDisplayTabItem.Visible = false;
                MyDisplayTabItem.Visible = true;
            }
        }
        #endregion
        #region MyDocumentInfo
        /// <summary>
        /// Set in the constructor before SetupDSO, because MyDSOFile reads it there. The revert
        /// path in SetupDSO replaces it with a freshly fetched DocumentInfo.
        /// </summary>
        private WELDAZA.CSLA.Library.DocumentInfo _MyDocumentInfo;
        public WELDAZA.CSLA.Library.DocumentInfo MyDocumentInfo
        {
            get { return _MyDocumentInfo; }
        }
        #endregion
        #region MyDSOFile
        WELDAZA.CSLA.Library.DSOFile _DSOFile;
        /// <summary>
        /// Built once on first access from the current _MyDocumentInfo and reused afterwards;
        /// replacing _MyDocumentInfo later does not rebuild it.
        /// </summary>
        internal WELDAZA.CSLA.Library.DSOFile MyDSOFile
        {
            get
            {
                if (_DSOFile == null)
                    _DSOFile = new WELDAZA.CSLA.Library.DSOFile(_MyDocumentInfo);
                return _DSOFile;
            }
        }
        #endregion
        #region IsDirty
        /// <summary>
        /// Reports false once CloseDSO has set the editor to null; otherwise the editor itself
        /// decides.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (_MyEdWord == null)
                    return false;
                return _MyEdWord.IsDirty();
            }
        }
        #endregion
        #region OverrideClose
        /// <summary>
        /// When true, SaveDirty returns false at once without prompting or saving.
        /// </summary>
        public bool OverrideClose
        {
            get { return _OverrideClose; }
            set { _OverrideClose = value; }
        }
        bool _OverrideClose = false;
        #endregion
        /// <summary>
        /// Recomputed on each Enter. View stops saving in both SaveDirty and SaveDSO_Phase2.
        /// </summary>
        public WELDAZA.CSLA.Library.E_ViewMode PanelViewEditMode = WELDAZA.CSLA.Library.E_ViewMode.Edit;
        /// <summary>
        /// Re-entry guard for DSOTabPanel_Enter, because raising OnItemSelectedChanged and focusing
        /// the editor can bring control back into the same handler.
        /// </summary>
        bool _In_DSOTabPanel_Enter = false;
        /// <summary>
        /// When set, SaveDSO_Phase1 skips the save prompt while closing.
        /// </summary>
        bool _IsBeingDeleted = false;
        /// <summary>
        /// Static, so setting it suppresses Enter handling in every panel at once.
        /// </summary>
        public static bool IgnoreEnter = false;
        #endregion

        #region private data
        DisplayTabControl _MyDisplayTabControl;
        private AxEDWordLib.AxEDWord _MyEdWord;
        /// <summary>
        /// Overlay behind or above the editor. InActive raises it to cover the editor, and clicking
        /// it selects the panel, whose Enter handler sends it back.
        /// </summary>
        private TransparentPanel _MyTransparentPanel;
        private int _MyCount;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One-shot, 500 ms debounce for size changes; see DSOTabPanel_ClientSizeChanged.
        /// </summary>
        private System.Windows.Forms.Timer _RefreshTimer;
        private WELDAZA.CSLA.Library.ItemInfo _ItemInfo;
        /// <summary>
        /// With false, SaveDirty refuses to save a dirty document. SaveDSO and SaveDSO_Phase2 do
        /// not check this flag.
        /// </summary>
        private bool _AllowedToEdit;
        #endregion

        #region construct
        public DSOTabPanel(WELDAZA.CSLA.Library.DocumentInfo documentInfo, DisplayTabControl myDisplayTabControl,
            WELDAZA.CSLA.Library.ItemInfo itemInfo, bool allowedToEdit)
        {
            _MyDisplayTabControl = myDisplayTabControl;
            _ItemInfo = itemInfo;
            _AllowedToEdit = allowedToEdit;
            // The components container must exist before SetupDSO registers the editor and overlay
            // in it.
            InitializeComponent();
            SetupDSOTabPanel();
            // MyDSOFile reads this field lazily inside SetupDSO, so it must be set before that
            // call.
            _MyDocumentInfo = documentInfo;
            SetupDSO();
            _RefreshTimer = new Timer();
            _RefreshTimer.Interval = 500;
            // The size handler is attached only after the timer exists, so earlier layout changes
            // from Dock = Fill and the control adds cannot reach a null timer.
            ClientSizeChanged += new EventHandler(DSOTabPanel_ClientSizeChanged);
            _RefreshTimer.Tick += new EventHandler(_RefreshTimer_Tick);
            // Routes the editor's own save to SaveDSO. This needs the editor that SetupDSO
            // created; a failed setup that throws before creation would stop here.
            _MyEdWord.BeforeDocumentSaved += new EventHandler(_MyEdWord_BeforeDocumentSaved);
        }

        /// <summary>
        /// The user saved in the editor: the document is saved to its file and from it to the
        /// section's document in the database (a save to the temporary file alone was lost).
        /// </summary>
        void _MyEdWord_BeforeDocumentSaved(object sender, EventArgs e)
        {
            SaveDSO();
        }
        /// <summary>
        /// Called before Open in SetupDSO. It turns off the editor's new, open, recent-file,
        /// save-as, version-save, template and find-in-files commands, the new, open and save-as
        /// hotkeys, and the save and print hotkeys.
        /// </summary>
        private void DisableWordCommands()
        {
            _MyEdWord.DisableFileCommand(EDWordLib.WdUIType.FindInFiles, true);
            _MyEdWord.DisableFileCommand(EDWordLib.WdUIType.New, true);
            _MyEdWord.DisableFileCommand(EDWordLib.WdUIType.Open, true);
            _MyEdWord.DisableFileCommand(EDWordLib.WdUIType.RecentFile, true);
            _MyEdWord.DisableFileCommand(EDWordLib.WdUIType.SaveAs, true);
            _MyEdWord.DisableFileCommand(EDWordLib.WdUIType.VersionSave, true);
            _MyEdWord.DisableFileCommand(EDWordLib.WdUIType.WorkgroupTemplates, true);

            //disable hotkeys
            _MyEdWord.DisableStandardCommand(EDWordLib.CommandType.secNew, true);
            _MyEdWord.DisableStandardCommand(EDWordLib.CommandType.secOpen, true);
            _MyEdWord.DisableStandardCommand(EDWordLib.CommandType.secSaveAs, true);

            _MyEdWord.DisableSaveHotKey(true);
            _MyEdWord.DisablePrintHotKey(true);
        }

        void _RefreshTimer_Tick(object sender, EventArgs e)
        {
            // Disabling first makes each restart of the timer produce a single tick.
            _RefreshTimer.Enabled = false;
            // The editor may have been closed and set to null by CloseDSO while a tick was
            // pending.
            if (_MyEdWord != null)
            {
                _MyEdWord.Focus();
                _MyEdWord.GotoItem(EDWordLib.WdGoToItem.wdGoToLine, EDWordLib.WdGoToDirection.wdGoToFirst);
            }
        }

        /// <summary>
        /// Each size change restarts the 500 ms interval. Resizes at 0, 100 and 200 ms therefore
        /// give a single tick at about 700 ms.
        /// </summary>
        void DSOTabPanel_ClientSizeChanged(object sender, EventArgs e)
        {
            _RefreshTimer.Enabled = false;
            _RefreshTimer.Enabled = true;
        }
        private void SetupDSOTabPanel()
        {
            Dock = DockStyle.Fill;
        }
        #region SetupDSO
        private void SetupDSO()
        {
            // Paired with the decrement in CloseDSO; _MyCount keeps this panel's number.
            _Count++;
            _MyCount = _Count;

            _MyTransparentPanel = new TransparentPanel();
            _MyEdWord = new AxEDWordLib.AxEDWord();
            ((System.ComponentModel.ISupportInitialize)(_MyEdWord)).BeginInit();
            // The editor is added first, so it starts in front of the overlay; both fill the
            // panel.
            Controls.Add(_MyEdWord);
            Controls.Add(_MyTransparentPanel);

            // Registering both in components lets Dispose release them if CloseDSO never ran.
            components.Add(_MyEdWord);
            components.Add(_MyTransparentPanel);

            _MyTransparentPanel.Dock = DockStyle.Fill;
            _MyTransparentPanel.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _MyTransparentPanel.ForeColor = Color.Brown;
            _MyTransparentPanel.Click += new EventHandler(_MyTransparentPanel_Click);

            _MyEdWord.Dock = DockStyle.Fill;
            ((System.ComponentModel.ISupportInitialize)(this._MyEdWord)).EndInit();

            LBDocumentClass doc;
            try
            {
                // The inner try handles a failed first open. Any failure after the recovery,
                // including the second Open, falls to the outer catch, which only logs. The panel
                // then has no Enter handler, formatting or search.
                try
                {
                    _MyEdWord.LicenseName = "YOUR_LICENSE_NAME";
                    _MyEdWord.LicenseCode = "YOUR_LICENSE_CODE";
                    DisableWordCommands();
                    _MyEdWord.Open(MyDSOFile.MyFile.FullName);
                    doc = new LBDocumentClass(_MyEdWord.ActiveDocument());
                }
                catch (Exception ex)
                {
                    //Exception on first load of MS Word... Give option to revert to older version
                    using (DocumentAuditInfoList daiList = DocumentAuditInfoList.Get(MyDocumentInfo.DocID))
                    {
                        // Audit entries exist, so an earlier version can be offered. If the user
                        // declines, the unchanged file is opened again below.
                        if (daiList.Count > 0)
                        {
                            if (MessageBox.Show("Do you want to revert to a previous version?", "Error in MS Word section", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                using (WELDAZA.CSLA.Library.Document doc2 = WELDAZA.CSLA.Library.Document.Get(MyDocumentInfo.DocID))
                                {
                                    doc2.RestoreWordDoc(_ItemInfo);
                                }
                                // Fetched again after RestoreWordDoc so that DocContent holds the
                                // restored bytes, which then overwrite the local file before it is
                                // reopened.
                                using (WELDAZA.CSLA.Library.Document doc2 = WELDAZA.CSLA.Library.Document.Get(MyDocumentInfo.DocID))
                                {
                                    FileStream fs = MyDSOFile.MyFile.Create();
                                    fs.Write(doc2.DocContent, 0, doc2.DocContent.Length);
                                    fs.Close();
                                    _MyDocumentInfo = DocumentInfo.Get(MyDocumentInfo.DocID);
                                    WELDAZA.CSLA.Library.DocumentInfo.Refresh(doc2);
                                    _MyEdWord.Open(MyDSOFile.MyFile.FullName);
                                    doc = new LBDocumentClass(_MyEdWord.ActiveDocument());
                                    doc.Range(1, 1);
                                }
                            }
                        }
                        else
                        {
                            //Creates a Blank Document
                            FileStream fs = MyDSOFile.MyFile.Create();
                            // MyFile.Create truncates any existing file, leaving an empty one for
                            // the Open below.
                            fs.Close();
                            MessageBox.Show("Reverting to Blank Document", "Error in MS Word section", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    // Runs on every recovery branch, including a restore that already opened the
                    // file.
                    _MyEdWord.Open(MyDSOFile.MyFile.FullName);
                }

                doc = new LBDocumentClass(_MyEdWord.ActiveDocument());
                float ver;
                if (!float.TryParse(doc.Application.Version, out ver))
                    ver = 12; // if an error assume atleast 2007?

                // Attached only after the file opened. SaveDSO_Phase1 detaches it again during
                // close.
                Enter += new EventHandler(DSOTabPanel_Enter);

                // Lets queued window messages run before the new document is formatted and
                // searched.
                System.Windows.Forms.Application.DoEvents();

                InitializeWordDocument(doc);
                FindSearchString();
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("SetupDSO", ex);
            }
        }
        public void FixSymbolCharacters()
        {
            CheckForSymbolCharacters(new LBDocumentClass(_MyEdWord.ActiveDocument()));
        }
        /// <summary>
        /// FontHasSymbolCharacters gives the name of a problem font, or null when there is none.
        /// The location text uses the library title if one is set. Otherwise it uses the first
        /// entry's procedure and section, or a fixed note when there are no entries. The font is
        /// repaired and logged if a fix can be attempted; otherwise the user is told to reinstall
        /// it. In this class it is reached only through FixSymbolCharacters.
        /// </summary>
        private void CheckForSymbolCharacters(LBDocumentClass doc)
        {
            string FontName = doc.FontHasSymbolCharacters;
            if (FontName != null)
            {
                string UsedIn = null;
                if (MyDocumentInfo.LibTitle == null || MyDocumentInfo.LibTitle == "")
                {
                    if (MyDocumentInfo.DocumentEntryCount > 0)
                        UsedIn = string.Format("Procedure = {0}, Section {1}", MyDocumentInfo.DocumentEntries[0].MyContent.ContentItems[0].MyProcedure, MyDocumentInfo.DocumentEntries[0].MyContent.ContentItems[0].DisplayText);
                    else
                        UsedIn = string.Format("Procedure and Section can't be determined");
                }
                else
                    UsedIn = string.Format("Library Document: {0}", MyDocumentInfo.LibTitle);
                if (doc.AttemptToFixASymbolCharacter())
                {
                    doc.FixSymbolCharacters();
                    _MyLog.Info(string.Format("Font problem being fixed in Font: {0}, {1}.", FontName, UsedIn));
                }
                else
                {
                    MessageBox.Show(string.Format("This document uses the font {0}, which has an error.\r\n\r\nReinstall this font.", FontName), "Reinstall Font", MessageBoxButtons.OK);
                    _MyLog.Info(string.Format("Font problem found in Font: {0}, {1}.", FontName, UsedIn));
                }
            }

        }
        private void InitializeWordDocument(LBDocumentClass doc)
        {
            // Only when Config is empty and there is at least one entry does the selection take
            // the first item's DocStyle font and size, zero paragraph spacing, exactly 12 line
            // spacing and that style's margins.
            if ((MyDocumentInfo.Config == null || MyDocumentInfo.Config == "") && MyDocumentInfo.DocumentEntryCount > 0)
            {
                DocStyle ds = MyDocumentInfo.DocumentEntries[0].MyContent.ContentItems[0].MyDocStyle;
                doc.Application.Selection.Font.Name = ds.Font.Family;
                doc.Application.Selection.Font.Size = (float)ds.Font.Size.Value;
                doc.Application.Selection.ParagraphFormat.SpaceBefore = 0;
                doc.Application.Selection.ParagraphFormat.SpaceAfter = 0;
                doc.Application.Selection.ParagraphFormat.LineSpacingRule = LBWdLineSpacing.wdLineSpaceExactly;
                doc.Application.Selection.ParagraphFormat.LineSpacing = 12;
                MSWordToPDF.AdjustMargins(ds, doc, false);
            }
            // A zoom under 40 is reset to 100; for example, 25 becomes 100, while 40 stays.
            if (doc.ActiveWindow.ActivePane.View.Zoom.Percentage < 40)
                doc.ActiveWindow.ActivePane.View.Zoom.Percentage = 100;


        }
        public void FindSearchString()
        {
            if (SearchString == null)
                return;
            LBDocumentClass documentClass = new LBDocumentClass(_MyEdWord.ActiveDocument());
            LBFind selFind = documentClass.Application.Selection.Find;
            selFind.ClearFormatting();
            // Wildcard matching is used only when the text contains ? or *; for example, "pump*"
            // searches with wildcards and "pump" searches literally.
            bool useWildCards = SearchString.Contains("?") || SearchString.Contains("*");
            // The search starts at the current selection and wraps around the document
            // (wdFindContinue). The found flag is not used further.
            bool found = selFind.Execute(SearchString, false, false, useWildCards, false, false, true, LBWordLibrary.LBWdFindWrap.wdFindContinue, null, null, null, false, false, false, false);
        }
        public void InsertText(string txt)
        {
            // Null or empty text leaves the document untouched; any other text replaces the
            // current selection.
            if (txt == null || txt.Length == 0)
                return;
            LBDocumentClass documentClass = new LBDocumentClass(_MyEdWord.ActiveDocument());
            LBSelection selection = documentClass.Application.Selection;
            selection.Text = txt;
        }
        public string GetSelectedString()
        {
            LBDocumentClass documentClass = new LBDocumentClass(_MyEdWord.ActiveDocument());
            LBSelection selection = documentClass.Application.Selection;
            // A collapsed selection (caret only, Start equal to End) returns null rather than an
            // empty string.
            if (selection.Start == selection.End)
                return null;
            return selection.Text;
        }

        /// <summary>
        /// Joins the messages of the exception chain, one per line, indenting each inner exception
        /// two more spaces. For example, an outer exception is indented 2 spaces and its inner
        /// exception 4.
        /// </summary>
        private string ShowException(System.Exception ex)
        {
            string PrevSpaces = "\r\n  ";
            StringBuilder sb = new StringBuilder();
            do
            {
                sb.Append(PrevSpaces + ex.Message);
                PrevSpaces += "  ";
                ex = ex.InnerException;
            } while (ex != null);
            return sb.ToString();
        }
        #endregion
        /// <summary>
        /// Goes through the same handler as a real Enter, so IgnoreEnter and the re-entry guard
        /// still apply.
        /// </summary>
        public void EnterPanel()
        {
            DSOTabPanel_Enter(this, new EventArgs());
        }
        public void InActive()
        {
            _MyTransparentPanel.BringToFront();
        }
        private void _MyTransparentPanel_Click(object sender, EventArgs e)
        {
            Select();
        }
        #region Save
        /// <summary>
        /// Refuses to save in View mode. Otherwise it takes the editor's actual file path through
        /// reflection and points MyDSOFile at it when the file exists, and asks whether a library
        /// document should change for all its usages. It then passes the document's length and text
        /// to DSOFile.SaveFile. Status reports return through StatusChanged.
        /// </summary>
        private void SaveDSO_Phase2()
        {
            if (PanelViewEditMode == WELDAZA.CSLA.Library.E_ViewMode.View)
            {
                MessageBox.Show("Currently in VIEW mode,\r\n cannot Save " + _MyDisplayTabItem.Tooltip);
                return;
            }
            LBDocumentClass doc = new LBDocumentClass(_MyEdWord.ActiveDocument());
            string fn = GetReflectiveProperty(_MyEdWord.ActiveDocument(), "FullName");
            // File.Exists returns false for a null path, so a missing FullName property only gets
            // logged and the old path is kept.
            if (File.Exists(fn))
                MyDSOFile.FullName = fn;
            else
                _MyLog.FatalFormat("File does not exist {0}\r\nFile was {1}", fn, MyDSOFile.FullName);

            //Check for Library Document
            bool replaceJustThisInstance = false;
            // MyDisplayTabItem must already be assigned here, because it is dereferenced before
            // the null check on its item.
            if (MyDisplayTabItem.MyItemInfo != null) // Asks the question should we replace JustThisInstance
            {
                WELDAZA.CSLA.Library.EntryInfo ei = MyDisplayTabItem.MyItemInfo.MyContent.MyEntry;
                if (ei != null && ei.MyDocument != null && ei.MyDocument.LibTitle != null && ei.MyDocument.LibTitle != "")
                {
                    DialogResult dr = MessageBox.Show("Save as Library Document for all usages?", "Document Save", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.No)
                        replaceJustThisInstance = true;
                }
            }
            MyDSOFile.SaveFile(doc.Length, doc.Ascii, MyDisplayTabItem.MyItemInfo, replaceJustThisInstance, new JaldalinStatusChange(StatusChanged));
            // Answering No to the library question updates the tab title and tooltip from the item
            // after the save.
            if (replaceJustThisInstance)
            {
                _MyDisplayTabItem.Text = MyDisplayTabItem.MyItemInfo.TabTitle;
                _MyDisplayTabItem.Tooltip = MyDisplayTabItem.MyItemInfo.TabToolTip;
                MyDisplayTabItem.SetPrivateTooltip(MyDisplayTabItem.MyItemInfo.TabToolTip);
                return;
            }
        }
        public void StatusChanged(JaldalinStatusType type, int count, string text)
        {
            // Status is forwarded only when the panel sits three levels below a DisplayTabControl;
            // otherwise it is dropped.
            if (Parent != null && Parent.Parent != null && Parent.Parent.Parent is DisplayTabControl)
            {
                DisplayTabControl dtc = (DisplayTabControl)Parent.Parent.Parent;
                dtc.ONStatusChanged(this, new DisplayTabControlStatusEventArgs(type, count, text));
            }
        }

        private void SaveDSO_Phase1()
        {
            try
            {
                // SaveDirty's answer is ignored, so closing goes on even if the user declined or
                // saving was refused. If SaveDirty throws, the Enter handler is not detached.
                if (!IsBeingDeleted)
                    SaveDirty();
                Enter -= new EventHandler(DSOTabPanel_Enter);
            }
            catch (Exception ex)
            {
                _MyLog.Warn("Before Closing Document ", ex);
            }

        }

        /// <summary>
        /// Forced Save
        /// </summary>
        /// <returns></returns>
        public bool  SaveDSO()
        {
             bool result = true;
             try
             {
                 // The editor writes its file first so that SaveDSO_Phase2 reads the current
                 // content. The return value of Save is not checked.
                 bool save = _MyEdWord.Save();
                 SaveDSO_Phase2();
             }
             catch (Exception ex)
             {
                 if (_MyLog.IsErrorEnabled) _MyLog.Error("SaveDSO", ex);
                 MessageBox.Show(ex.Message, "Error Saving Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
                 result = false;
             }
             // Returns false only when an exception was thrown; a View-mode refusal in
             // SaveDSO_Phase2 still returns true.
             return result;
        }

        /// <summary>
        /// Save with user prompt 
        /// </summary>
        /// <returns>true result you can move on, false, re-verfify what's going on with form</returns>
        public bool SaveDirty()
        {
            // Results: false when OverrideClose is set; true when nothing changed; false with a
            // message when dirty but in View mode or not allowed to edit. A Yes answer returns the
            // result of SaveDSO, and No returns false.
            if (OverrideClose) return false;
            if (IsDirty)
            {
                if (PanelViewEditMode == WELDAZA.CSLA.Library.E_ViewMode.View || !_AllowedToEdit)
                {
                    MessageBox.Show("Currently in VIEW mode,\r\n cannot Save " + _MyDisplayTabItem.Tooltip);
                    return false;
                }
                if (MessageBox.Show("Save changes to " + _MyDisplayTabItem.Text + "\r\n" + _MyDisplayTabItem.Tooltip
                    , "Document has Changed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    return SaveDSO();
                return false;
            }
            return true;
        }

        private void DSOTabPanel_Enter(object sender, EventArgs e)
        {
            if (IgnoreEnter)
                return;
            _MyTransparentPanel.SendToBack();
            // Defaults to Edit and follows the procedure panel's step-panel mode when a panel for
            // this item is open. Because this runs before the guard, a nested Enter still
            // refreshes the mode.
            PanelViewEditMode = WELDAZA.CSLA.Library.E_ViewMode.Edit;
            if (MyDisplayTabItem.MyItemInfo != null)
            {
                Jaldalin.Controls.Library.StepTabPanel stp = _MyDisplayTabControl.GetProcedureTabPanel(MyDisplayTabItem.MyItemInfo);
                if (stp == null)
                    PanelViewEditMode = WELDAZA.CSLA.Library.E_ViewMode.Edit;
                else
                    PanelViewEditMode = stp.MyStepPanel.VwMode;
            }
            try
            {
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.ErrorFormat("DSOTabPage_Enter", ex);
            }
            if (_In_DSOTabPanel_Enter)
                return;

            _In_DSOTabPanel_Enter = true;
            if (MyDisplayTabItem.MyItemInfo != null)
                _MyDisplayTabControl.OnItemSelectedChanged(this, new ItemSelectedChangedEventArgs(MyDisplayTabItem.MyItemInfo));
            _MyEdWord.Focus();
            _In_DSOTabPanel_Enter = false;
            // Runs after the guard is cleared, and only on the outer call.
            _MyDisplayTabControl.SelectedDisplayTabItem = MyDisplayTabItem;
        }
        public bool IsBeingDeleted
        {
            get { return _IsBeingDeleted; }
            set { _IsBeingDeleted = value; }
        }
        public bool CloseDSO()
        {
            return CloseDSO(false);
        }

        /// <summary>
        /// Closing a panel whose editor is already null does nothing and returns true. The editor
        /// is taken out of both Controls and components before disposal, so the later container
        /// Dispose does not reach it again. Any exception is logged and gives false, and the count
        /// then stays as it was.
        /// </summary>
        public bool CloseDSO(bool force)
        {
            _MyLog.Debug("CloseDSO");
            bool result = true;
            try
            {
                if (_MyEdWord != null)
                {
                    SaveDSO_Phase1();

                    _MyEdWord.CloseDoc();
                    Controls.Remove(_MyEdWord);
                    components.Remove(_MyEdWord);
                    _MyEdWord.Dispose();
                    _MyEdWord = null;
                    _Count--;
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("SaveDSO - " + this.Name, ex);
                result = false;
            }
            return result;
        }

        public void Activate()
        {
            try
            {
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Activate", ex);
            }
        }
        /// <summary>
        /// Returns the first public property with that name as a string, or null when none matches.
        /// A property whose value is null throws, and SaveDSO's handler catches it.
        /// </summary>
        private string GetReflectiveProperty(object objectToInspect, string propertyName)
        {
            string property = "";

            Type type = objectToInspect.GetType();
            PropertyInfo[] props = type.GetProperties();

            foreach (PropertyInfo p in props)
                if (p.Name == propertyName)
                    return p.GetValue(objectToInspect, null).ToString();
            return null;
        }

        public override string ToString()
        {
            return string.Format("DSOTabPanel Document {0}", MyDocumentInfo.DocID);
        }
        #region Designer Desktop

        /// <summary>
        /// Only creates the container that SetupDSO and CloseDSO use for the editor and overlay.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes whatever is still registered in components, including the editor when
            // CloseDSO never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
        #endregion
    }
}
