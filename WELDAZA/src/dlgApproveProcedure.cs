/*
 * Runs an approval dialog with two 450-pixel panels docked side by side, and sizes the form to
 * show only one of them at a time. The form sizes its client area to one panel, so calling
 * SendToBack on a panel docks it at X=0 and pushes the others off the right edge. The resulting
 * LocationChanged drives Panel_LocationChanged, which rebuilds whichever panel is now visible. The
 * select panel keeps a checked list whose texts map to procedures through tmpProcedures. Its OK
 * button and the consistency checks copy those checks into _MyApproval. The approve panel binds
 * _MyApproval and its procedures to the combos, notes box and grid, and Approve hands the work to
 * _MyApproval.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;
using Jaldalin.Print.Library;
using Jaldalin.Controls.Library;
using Jaldalin.Base.Library;
using C1.Win.C1FlexGrid;

namespace WELDAZA
{
    public partial class dlgApproveProcedure : Form
    {
        /// <summary>
        /// The constructors subscribe dlgApproveProcedure_ConsistencyPrintRequest here, so every
        /// request reaches at least that handler, which builds the PDF report.
        /// </summary>
        public event DisplayConsistencyReportEvent ConsistencyPrintRequest;
        /// <summary>
        /// Raised only from btnReportMore_Click, with the item list from the last consistency
        /// check.
        /// </summary>
        private void OnConsistencyPrintRequest(ConsistencyReportArgs args)
        {
            if (ConsistencyPrintRequest != null)
                ConsistencyPrintRequest(this, args);
        }

        /// <summary>
        /// Captured from the version's SelectedSlave by the first constructor, then pushed onto
        /// every procedure's config before it is added.
        /// </summary>
        public int ApplicabilityIndex { get { return _ApplicabilityIndex; } set { _ApplicabilityIndex = value; } }
        private int _ApplicabilityIndex = 0;
        /// <summary>
        /// Stays false until UpdateClbMore has run once; btnCancelMore_Click closes the whole
        /// dialog while it is false and returns to the approve panel after.
        /// </summary>
        private bool _CheckForMore = false;

        /// <summary>
        /// Reads and writes the Approve button's Enabled state directly. That button is also
        /// data-bound to ApprovalInfo.CanApprove, so a later ResetBindings on
        /// approvalInfoBindingSource can replace the value set here.
        /// </summary>
        private bool CanApprove
        {
            get{return btnApprove2.Enabled;}
            set
            {
                btnApprove2.Enabled=value;
                tsslStatus.ForeColor = System.Drawing.Color.Red;
                tsslStatus.BackColor = System.Drawing.Color.Yellow;
                // The status label stays red on yellow either way; an empty text is what hides the
                // warning when approval is allowed.
                tsslStatus.Text = value ? "" : "Need to correct the Rev Numbers marked with Question Marks";
            }
        }

        private WELDAZA.CSLA.Library.SessionInfo _MySessionInfo;
        /// <summary>
        /// Copies the session into _MyApproval as well, so _MyApproval must exist before this is
        /// set. InitializePanelSelect and clbMore_ItemCheck read SessionID from it, so it must be
        /// set before the select panel is shown.
        /// </summary>
        public WELDAZA.CSLA.Library.SessionInfo MySessionInfo { get { return _MySessionInfo; } set { _MySessionInfo = value; _MyApproval.MySessionInfo = _MySessionInfo; } }

        private frmWELDAZA _MyFrmWELDAZA = null;
        public frmWELDAZA MyFrmWELDAZA { get { return _MyFrmWELDAZA; } set { _MyFrmWELDAZA = value; } }

        /// <summary>
        /// Opens straight on the approve panel with every procedure of the version already added.
        /// </summary>
        public dlgApproveProcedure(DocVersionInfo myDocVersion, frmWELDAZA myFrmWELDAZA)
        {
            MyFrmWELDAZA = myFrmWELDAZA;
            _MyApproval = new ApprovalInfo(myFrmWELDAZA);
            // The same applicability index is then written into each procedure's version config in
            // the loop below, before AddProcedure sees it.
            ApplicabilityIndex = myDocVersion.DocVersionConfig.SelectedSlave;
            ConsistencyPrintRequest += new DisplayConsistencyReportEvent(dlgApproveProcedure_ConsistencyPrintRequest);
            _MyDocVersion = myDocVersion;
            InitializeComponent();
            FlexGridAddEvents();
            _MyApproval.StatusUpdated += new ApprovalStatusChangeEvent(_MyApproval_StatusUpdated);
            SetupComboBoxes();
            foreach (ProcedureInfo myInfo in myDocVersion.Procedures)
            {
                myInfo.MyDocVersion.DocVersionConfig.SelectedSlave = ApplicabilityIndex;
                _MyApproval.AddProcedure(myInfo);
            }
            SetupMyApproval();
            // Docking pnlApprove at X=0 raises LocationChanged, which sets the title and calls
            // SetupMyApproval again through InitializePanelApprove.
            pnlApprove.SendToBack();
            // Adds the border width (outer width minus client width) to the panel width, so the
            // client area is exactly one panel wide.
            this.Width = pnlApprove.Width + this.Width - this.ClientSize.Width;
        }
        private void FlexGridAddEvents()
        {
            // The designer already routes ComboCloseUp to fgProcs_AfterEdit; this second handler
            // runs after it and may call fgProcs_AfterEdit again.
            fgProcs.ComboCloseUp += new RowColEventHandler(fgProcs_ComboCloseUp);
        }
        private void fgProcs_MouseUp(object sender, MouseEventArgs e)
        {
            HitTestInfo hti = fgProcs.HitTest(e.X, e.Y);
            System.Console.WriteLine("fgProcs_MouseUp X={0},Y={1},Row={2},Col={3}", e.X, e.Y, hti.Row, hti.Column);
        }
        private void fgProcs_MouseDown(object sender, MouseEventArgs e)
        {
            HitTestInfo hti = fgProcs.HitTest(e.X, e.Y);
            System.Console.WriteLine("fgProcs_MouseDown X={0},Y={1},Row={2},Col={3}", e.X, e.Y, hti.Row, hti.Column);
        }
        private void fgProcs_ComboCloseUp(object sender, RowColEventArgs e)
        {
            System.Console.WriteLine("fgProcs_ComboCloseUp e.row={0}, fgprocs.mouserow={1}", e.Row, fgProcs.MouseRow);
            // When the combo closes with the mouse still over the edited row, the designer's
            // handler has already run fgProcs_AfterEdit, so it is not repeated.
            if (e.Row == fgProcs.MouseRow)
                return;
            fgProcs_AfterEdit(sender, e);
        }

        private void fgProcs_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            System.Console.WriteLine("fgProcs_ValidateEdit");
        }

        /// <summary>
        /// Assumes the cell holds a DateTime, since the cast throws otherwise. It moves the value
        /// one hour later before editing; fgProcs_LeaveEdit takes the hour back off.
        /// </summary>
        private void fgProcs_StartEdit(object sender, RowColEventArgs e)
        {
            object obj = fgProcs[e.Row, e.Col];
            DateTime dt = (DateTime)obj;
            bool bWas12AM = false;
            dt = dt.AddHours(1);
            fgProcs[e.Row, e.Col] = dt;
            System.Console.WriteLine("fgProcs_StartEdit val: {0}, dt: {1}", obj, dt.ToString());
        }

        private void fgProcs_SetupEditor(object sender, RowColEventArgs e)
        {
            System.Console.WriteLine("fgProcs_SetupEditor");
        }

        /// <summary>
        /// Subtracts the hour only when the hour is not 0. A midnight value that became 01:00 in
        /// fgProcs_StartEdit returns to 00:00, and a value left at 00:00 is kept as is.
        /// </summary>
        private void fgProcs_LeaveEdit(object sender, RowColEventArgs e)
        {
            object obj = fgProcs[e.Row, e.Col];
            DateTime dt = (DateTime)obj;
            if (dt.Hour != 0)
                dt = dt.AddHours(-1);
            fgProcs[e.Row, e.Col] = dt;
            System.Console.WriteLine("fgProcs_LeaveEdit val: {0}, dt: {1}, mouserow={2}, mousecol={3}", obj, dt, fgProcs.MouseRow, fgProcs.MouseCol);
        }

        private void fgProcs_ImeModeChanged(object sender, EventArgs e)
        {
            System.Console.WriteLine("fgProcs_ImeModeChanged");
        }
        private void fgProcs_ChangeEdit(object sender, EventArgs e)
        {
            System.Console.WriteLine("fgProcs_ChangeEdit");
        }

        /// <summary>
        /// Only the panel sitting at X=0 is visible, so the handler reacts to whichever of the two
        /// panels reached it. When both report X=0, it does nothing.
        /// </summary>
        private void Panel_LocationChanged(object sender, EventArgs e)
        {
            if (pnlApprove.Location.X == 0 && pnlSelect.Location.X == 0) return;
            if (pnlApprove.Location.X == 0)
            {
                chkViewPDF.Visible = false;
                chkSetAllDates.Visible = true;
                // A single procedure gets its number in the title and the View PDFs box. With more
                // than one procedure, Set All Dates is shown instead.
                if (_MyApproval.MyProcedures.Count == 1)
                {
                    this.Text = "Approve " + _MyApproval.MyProcedures[0].ProcInfo.DisplayNumber;
                    chkViewPDF.Visible = true;
                    chkSetAllDates.Visible = false;
                }
                else if (_MyApproval.MyProcedures.Count == _MyDocVersion.Procedures.Count)
                    this.Text = "Approve All Procedures";
                else
                    this.Text = "Approve Selected Procedures";
                InitializePanelApprove();
            }
            if (pnlSelect.Location.X == 0)
            {
                this.Text = "Select Procedures To Approve";
                InitializePanelSelect();
            }
        }

        private void InitializePanelSelect()
        {
            // The list is built only once. Keys are the bare DisplayNumber; a number that another
            // procedure of the set already has (every new procedure's is "New Procedure") is told
            // apart by the procedure's title and item.
            if (clbMore.Items.Count == 0)
            {
                ProcedureInfo myProc;
                OwnerInfo myOwner;
                foreach (ItemInfo myInfo in _MyDocVersion.Procedures)
                {
                    myProc = (ProcedureInfo)myInfo;
                    myOwner = OwnerInfo.GetByItemID(myProc.ItemID, CheckOutType.Procedure);
                    myProc.MyDocVersion.DocVersionConfig.SelectedSlave = _MyDocVersion.DocVersionConfig.SelectedSlave;
                    string key = myProc.DisplayNumber;
                    if (tmpProcedures.ContainsKey(key)) key = string.Format("{0} - {1} (item {2})", key, myProc.DisplayText, myProc.ItemID);
                    // The list text of a procedure held by another session gets the checked-out
                    // suffix. The dictionary key below keeps the bare key, and
                    // GetProcedureInfoByKey strips the suffix again.
                    if (myOwner != null && myOwner.SessionID != MySessionInfo.SessionID)
                    {
                        string tmp = key + string.Format(" Checked out to {0}", myOwner.SessionUserID);
                        clbMore.Items.Add(tmp);
                    }
                    else
                        clbMore.Items.Add(key);
                    tmpProcedures.Add(key, myProc);
                }
            }
            // Runs on every visit to the panel, so the checks always mirror _MyApproval. Each
            // SetItemChecked raises clbMore_ItemCheck, which blocks procedures checked out by
            // other sessions.
            for (int i = 0; i < clbMore.Items.Count; i++)
            {
                ProcedureInfo myProc = GetProcedureInfoByKey(clbMore.Items[i].ToString());
                clbMore.SetItemChecked(i, _MyApproval.ProcedureExists(myProc));
            }
        }

        /// <summary>
        /// Maps list keys to procedures. Entries are added once in InitializePanelSelect and
        /// replaced by display number in UpdateClbMore.
        /// </summary>
        Dictionary<string, ProcedureInfo> tmpProcedures= new Dictionary<string,ProcedureInfo>();
        /// <summary>
        /// Index of the list item whose tooltip was built last, so that clbMore_MouseMove rebuilds
        /// the tooltip only when the pointer moves to another item.
        /// </summary>
        int _LastIndex = -1;

        private void InitializePanelApprove()
        {
            SetupMyApproval();
        }

        /// <summary>
        /// Tries the full key first, which keeps the title-and-item keys of duplicate numbers
        /// working. Otherwise it falls back to the text before " - ", which drops the "- (reasons)"
        /// part that UpdateClbMore adds. For "5 - (Changed)" it looks up "5".
        /// </summary>
        private ProcedureInfo GetProcedureInfoByKey(string key)
        {
            if (key.Contains(" Checked out to "))
                key = key.Substring(0, key.IndexOf(" Checked out to "));
            if (tmpProcedures.ContainsKey(key))
                return tmpProcedures[key];
            else
                return tmpProcedures[GetDisplayNumberOnly(key)];
        }

        private ApprovalInfo _MyApproval;
        private DocVersionInfo _MyDocVersion;
        private ItemInfoList _MyItemInfoList;
        private IContainer components;
        private BindingSource stageInfoBindingSource;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkViewPDF;
        private Panel pnlApprove;
        private StatusStrip ssMsg2;
        private ToolStripStatusLabel tsslMsg2;
        private DevComponents.DotNetBar.ButtonX btnApprove2;
        private DevComponents.DotNetBar.ButtonX btnCancel2;
        private DevComponents.DotNetBar.LabelX labelX14;
        private DevComponents.DotNetBar.Controls.TextBoxX txtRevisionNotes2;
        private DevComponents.DotNetBar.LabelX labelX16;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbRevisionType2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbRevisionStage2;
        private DevComponents.DotNetBar.LabelX labelX17;
        private BindingSource approvalInfoBindingSource;
        private BindingSource revTypeBindingSource;
        private DevComponents.DotNetBar.ButtonX btnCheck2;
        private Panel pnlSelect;
        private CheckedListBox clbMore;
        private DevComponents.DotNetBar.ButtonX btnOkay;
        private DevComponents.DotNetBar.ButtonX btnCancelMore;
        private DevComponents.DotNetBar.LabelX lblMore;
        private DevComponents.DotNetBar.ButtonX btnClear;
        private DevComponents.DotNetBar.ButtonX btnAll;
        private DevComponents.DotNetBar.SuperTooltip sttMore;
        private DevComponents.DotNetBar.ButtonX btnCheckMore;
        private ProgressBar pbMore;
        private DevComponents.DotNetBar.ButtonX btnReportMore;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkCascade2;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkCascadeMore;
        private DevComponents.DotNetBar.LabelX lblPhase;
        private BindingSource approvalProcedureBindingSource;
        private Panel pnlRogue;
        private DevComponents.DotNetBar.ButtonX btnModifyList;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkSetAllDates;
        private DevComponents.DotNetBar.ButtonX btnIncrement;
        private C1.Win.C1FlexGrid.C1FlexGrid fgProcs;
        private ToolStripStatusLabel tsslStatus;
        /// <summary>
        /// Opens on the select panel with nothing added yet; selectSome is not read.
        /// </summary>
        public dlgApproveProcedure(DocVersionInfo myDocVersion, bool selectSome, frmWELDAZA myFrmWELDAZA)
        {
            MyFrmWELDAZA = myFrmWELDAZA;
            _MyApproval = new ApprovalInfo(myFrmWELDAZA);
            ConsistencyPrintRequest += new DisplayConsistencyReportEvent(dlgApproveProcedure_ConsistencyPrintRequest);
            _MyDocVersion = myDocVersion;
            InitializeComponent();
            FlexGridAddEvents();
            _MyApproval.StatusUpdated += new ApprovalStatusChangeEvent(_MyApproval_StatusUpdated);
            SetupComboBoxes();
            _CheckForMore = false;
            // SendToBack builds the select list at once, which needs the session.
            MySessionInfo = myFrmWELDAZA.MySessionInfo;
            pnlSelect.SendToBack();
            // Here pnlSelect is the panel at X=0, so the form is sized to show the select panel.
            this.Width = pnlSelect.Width + this.Width - this.ClientSize.Width;
        }
        /// <summary>
        /// Opens on one procedure's approval. The SendToBack below reaches SetupMyApproval through
        /// Panel_LocationChanged, which binds the procedure and the combo choices.
        /// </summary>
        public dlgApproveProcedure(ProcedureInfo myProcedure, frmWELDAZA myFrmWELDAZA)
        {
            MyFrmWELDAZA = myFrmWELDAZA;
            _MyApproval = new ApprovalInfo(myFrmWELDAZA);
            ConsistencyPrintRequest += new DisplayConsistencyReportEvent(dlgApproveProcedure_ConsistencyPrintRequest);
            _MyDocVersion = myProcedure.MyDocVersion;
            InitializeComponent();
            FlexGridAddEvents();
            SetupComboBoxes();
            _MyApproval.AddProcedure(myProcedure);
            pnlApprove.SendToBack();
            this.Width = pnlApprove.Width;
        }

        /// <summary>
        /// Shows each status message from _MyApproval on the approve panel. DoEvents lets the label
        /// repaint while approval is still running on this thread.
        /// </summary>
        private void _MyApproval_StatusUpdated(ApprovalInfo sender, ApprovalMessageArgs e)
        {
            tsslMsg2.Text = e.MyStatus;
            Application.DoEvents();
        }

        /// <summary>
        /// Must follow SetupComboBoxes, because the type and stage are read from the Current items
        /// of those sources. An empty list would leave Current null and throw.
        /// </summary>
        private void SetupMyApproval()
        {
            approvalInfoBindingSource.DataSource = _MyApproval;
            // Starts the approval from the first entry of each combo list. Any stage chosen
            // earlier is replaced whenever SetupComboBoxes has just reloaded the lists.
            _MyApproval.RevType = (revTypeBindingSource.Current as RevType).TypeID;
            _MyApproval.RevStage = (stageInfoBindingSource.Current as StageInfo).StageID;
            approvalInfoBindingSource.ResetBindings(false);
            approvalProcedureBindingSource.DataSource = _MyApproval.MyProcedures;
            approvalProcedureBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Keeps the larger value according to FancyShmancyRevCompare, starting from an empty
        /// string. An empty procedure list returns "".
        /// </summary>
        private string GetMaxRevNumber()
        {
            string tmp = string.Empty;
            foreach (ApprovalProcedure aProc in _MyApproval.MyProcedures)
            {
                int xx = _MyApproval.FancyShmancyRevCompare(tmp, aProc.RevNumber);
                if (xx < 0)
                    tmp = aProc.RevNumber;
            }
            return tmp;
        }

        /// <summary>
        /// Marks each reported item as selected only if it is part of this approval, then writes
        /// the PDF named in the args.
        /// </summary>
        private void dlgApproveProcedure_ConsistencyPrintRequest(object sender, ConsistencyReportArgs args)
        {
            foreach (ProcedureInfo pInfo in args.MyItems)
                pInfo.IsSelected = _MyApproval.ProcedureExists(pInfo);
            PDFConsistencyCheckReport tmpConsistency = new PDFConsistencyCheckReport(args.ReportName, args.MyItems);
            tmpConsistency.BuildReport();
        }

        /// <summary>
        /// Only the Rev_Types value whose number is 1 is kept, so the type combo offers at most one
        /// entry. Replacing the data sources resets both combos to their first items.
        /// </summary>
        private void SetupComboBoxes()
        {
            RevTypes tmpRevTypes = new RevTypes();
            RevType tmpRevType;
            foreach (int revtypenum in Enum.GetValues(typeof(Rev_Types)))
            {
                tmpRevType = new RevType(revtypenum, Enum.GetName(typeof(Rev_Types), revtypenum));
                if (tmpRevType.TypeID == 1)
                    tmpRevTypes.Add(tmpRevType);
            }
            revTypeBindingSource.DataSource = tmpRevTypes;
            stageInfoBindingSource.DataSource = StageInfoList.Get();
        }

        /// <summary>
        /// The button carries DialogResult.OK. When Approve fails, the result is cleared to None so
        /// the dialog stays open. The dialog's lower-left corner is passed to Approve as a point.
        /// </summary>
        private void btnApprove_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (!_MyApproval.Approve(new Point(this.Left, this.Bottom)))
                this.DialogResult = DialogResult.None;
            this.Cursor = Cursors.Default;
        }

        private void cmbRevisionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RevType rt = cmbRevisionType2.SelectedItem as RevType;
            _MyApproval.RevType = rt.TypeID;
        }

        private void cmbRevisionStage_SelectedIndexChanged(object sender, EventArgs e)
        {
            StageInfo ri = cmbRevisionStage2.SelectedItem as StageInfo;
            _MyApproval.RevStage = ri.StageID;
        }

        /// <summary>
        /// ItemCheck fires before the state changes. A procedure checked out to another session is
        /// forced back to unchecked with a message, so Select All shows one message per such
        /// procedure.
        /// </summary>
        private void clbMore_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ProcedureInfo pInfo = GetProcedureInfoByKey(clbMore.Items[e.Index].ToString());
            OwnerInfo myOwner = OwnerInfo.GetByItemID(pInfo.ItemID, CheckOutType.Procedure);
            if (myOwner != null && myOwner.SessionID != MySessionInfo.SessionID)
            {
                string outString = string.Format("Cannot select this procedure for approval.\n\n It is checked out to {0}", myOwner.SessionUserID);
                MessageBox.Show(outString, pInfo.DisplayNumber);
                e.NewValue = CheckState.Unchecked;
                return;
            }
            // CheckedItems still counts the item being unchecked. With 2 checked, unchecking one
            // sees 2 and keeps OK on; with 1 checked, it sees 1 and turns OK off.
            if (e.NewValue == CheckState.Checked)
                btnOkay.Enabled = true;
            else
                btnOkay.Enabled = clbMore.CheckedItems.Count > 1;
            btnCheckMore.Enabled = btnOkay.Enabled;
            // Any change in the checks makes the last report stale until the next consistency
            // check.
            btnReportMore.Enabled = false;
        }

        /// <summary>
        /// Copies the checks into the approval, then shows the approve panel. Its LocationChanged
        /// rebinds the grid through SetupMyApproval.
        /// </summary>
        private void btnOkay_Click(object sender, EventArgs e)
        {
            UpdateMyApproval();
            approvalProcedureBindingSource.DataSource = _MyApproval.MyProcedures;
            approvalProcedureBindingSource.ResetCurrentItem();
            pnlApprove.SendToBack();
        }

        /// <summary>
        /// Adds checked procedures that are missing and deletes unchecked ones that are present, so
        /// _MyApproval ends up matching the list exactly. Combo choices start again from the first
        /// entries.
        /// </summary>
        private void UpdateMyApproval()
        {
            if (clbMore.CheckedItems.Count == 0)
                pnlApprove.SendToBack();
            SetupComboBoxes();
            for (int i = 0; i < clbMore.Items.Count; i++)
            {
                string procString = clbMore.Items[i].ToString();
                ProcedureInfo myProc = GetProcedureInfoByKey(clbMore.Items[i].ToString());
                if (clbMore.GetItemChecked(i))
                {
                    if (!_MyApproval.ProcedureExists(myProc))
                        _MyApproval.AddProcedure(myProc);
                }
                else
                {
                    if (_MyApproval.ProcedureExists(myProc))
                        _MyApproval.DeleteProcedure(myProc);
                }
            }
            SetupMyApproval();
        }

        /// <summary>
        /// Showing the select panel first builds the list or syncs its checks, so the check has
        /// items to annotate.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            pnlSelect.SendToBack();
            UpdateClbMore();
        }

        /// <summary>
        /// Checks the approved procedures for consistency and annotates the list with the reasons
        /// found. With cascade on, it checks each procedure the check returns and repeats while the
        /// number of checked items keeps growing. The phase label counts the passes.
        /// </summary>
        private void UpdateClbMore()
        {
            int isChecked = clbMore.CheckedItems.Count;
            // The leading "0" makes an empty label parse as 0, so the first pass shows 1.
            int phase = int.Parse("0" + lblPhase.Text);
            phase++;
            lblPhase.Text = phase.ToString();
            string guiText = lblMore.Text;
            pbMore.Visible = true;
            pbMore.Maximum = _MyApproval.MyProcedures.Count;
            // The event is static, so it is detached right after the call. A handler left attached
            // would keep this form referenced and getting progress updates.
            ItemInfoList.ConsistencyCheckUpdated+=new ItemInfoListCCEvent(ItemInfoList_ConsistencyCheckUpdated);
            List<ProcedureInfo> myProcList = new List<ProcedureInfo>();
            foreach (ApprovalProcedure p in _MyApproval.MyProcedures)
                myProcList.Add(p.ProcInfo);
            _MyItemInfoList = ItemInfoList.GetMoreProcedures(myProcList);
            ItemInfoList.ConsistencyCheckUpdated-=new ItemInfoListCCEvent(ItemInfoList_ConsistencyCheckUpdated);
            lblMore.Text = guiText;
            pbMore.Visible = false;
            // Strips the annotations of the previous pass, so a text never carries two of them.
            for (int i = 0; i < clbMore.Items.Count; i++)
            {
                string tmp = clbMore.Items[i].ToString();
                if (tmp.Contains(" - ("))
                    clbMore.Items[i] = tmp.Substring(0, tmp.IndexOf(" - ("));
            }
            foreach (ProcedureInfo p in _MyItemInfoList)
            {
                // Reasons starting with "No " leave the bare number. Otherwise procedure "7" with
                // reasons "Changed" shows as "7 - (Changed)".
                string prefix = string.Format(p.MyDifferenceReasons.StartsWith("No ") ? "{0}" : "{0} - ({1})", p.DisplayNumber,p.MyDifferenceReasons);
                for (int i = 0; i < clbMore.Items.Count; i++)
                {
                    if (clbMore.Items[i].ToString().StartsWith(p.DisplayNumber))
                    {
                        clbMore.Items[i] = prefix;
                        // Replaces the entry under the bare number with the procedure returned by
                        // the check, so tooltips and approval use its reasons.
                        tmpProcedures[p.DisplayNumber] = p;
                        if (chkCascade2.Checked || chkCascadeMore.Checked)
                            clbMore.SetItemChecked(i, true);
                        break;
                    }
                }
            }
            Application.DoEvents();
            clbMore.Enabled = btnAll.Enabled = btnClear.Enabled = true;
            lblMore.Text = string.Format("{0} Procedures, {1} Selected", clbMore.Items.Count, clbMore.CheckedItems.Count);
            btnReportMore.Enabled = true;
            _CheckForMore = true;
            if (chkCascade2.Checked || chkCascadeMore.Checked)
            {
                // The recursion ends on the first pass that adds no checks. For example, 3 checked
                // become 5, which triggers another pass; that pass finds 5 again, stops, and
                // clears the phase label.
                if (clbMore.CheckedItems.Count > isChecked)
                {
                    UpdateMyApproval();
                    UpdateClbMore();

                }
                else
                    lblPhase.Text = "";
            }
        }

        /// <summary>
        /// A non-null sender reports per-procedure progress. A null sender marks the final query
        /// stage, which fills the bar.
        /// </summary>
        void ItemInfoList_ConsistencyCheckUpdated(object sender, ItemInfoListCCEventArgs args)
        {
            if (sender != null)
            {
                pbMore.Value = args.MyCount;
                lblMore.Text = args.MyProcedure.DisplayNumber;
            }
            else
            {
                pbMore.Value = pbMore.Maximum;
                lblMore.Text = "Querying Database";
            }
            Application.DoEvents();
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbMore.Items.Count; i++)
                clbMore.SetItemChecked(i,true);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbMore.Items.Count; i++)
                clbMore.SetItemChecked(i,false);
        }

        /// <summary>
        /// Before any consistency check, Cancel closes the dialog; after one, it goes back to the
        /// approve panel.
        /// </summary>
        private void btnCancelMore_Click(object sender, EventArgs e)
        {
            if (!_CheckForMore)
            {
                Close();
                return;
            }
            pnlApprove.SendToBack();
        }

        /// <summary>
        /// Tooltips need a list that InitializePanelSelect has built; with no procedures in the
        /// approval, nothing is shown.
        /// </summary>
        private void clbMore_MouseMove(object sender, MouseEventArgs e)
        {
            if (_MyApproval.MyProcedures.Count <= 0) return;
            int index = clbMore.IndexFromPoint(new System.Drawing.Point(e.X, e.Y));
			if(index == -1) sttMore.HideTooltip();
            // Hiding happens before this test, so moving off the items always hides the tooltip.
            // Staying on the same item does not rebuild it.
            if (index == _LastIndex) return;
            _LastIndex = index;
			if(index <0) return;

			if(clbMore.Items[index] != null) 
				{
				DevComponents.DotNetBar.SuperTooltipInfo mySuperTooltipInfo = sttMore.GetSuperTooltip(clbMore);
				mySuperTooltipInfo.HeaderText = GetProcedureInfoByKey(clbMore.Items[index].ToString()).DisplayNumber;
				mySuperTooltipInfo.BodyText = GetProcedureInfoByKey(clbMore.Items[index].ToString()).MyDifferencesText;
				mySuperTooltipInfo.FooterVisible = false;
                using (Graphics g = CreateGraphics()) 
                {
                    SizeF sz = g.MeasureString(mySuperTooltipInfo.BodyText, this.Font);
                    // The width is the body text's measured width, truncated by ToSize, plus 10
                    // pixels, so a 250.6-pixel body gives 260; the height is left at 0.
                    mySuperTooltipInfo.CustomSize = new System.Drawing.Size(10 + sz.ToSize().Width, 0);
                }
				sttMore.ShowTooltip(sender);
				}
		}

        /// <summary>
        /// Returns the trimmed text before the first " - ", or the whole string when there is none.
        /// </summary>
        private string GetDisplayNumberOnly(string s)
        {
            int st = s.IndexOf(" - ");
            if (st > -1)
                s = s.Substring(0, st).Trim();
            return s;
        }

        private void btnCheckMore_Click(object sender, EventArgs e)
        {
            UpdateMyApproval();
            UpdateClbMore();
        }

        private void btnReportMore_Click(object sender, EventArgs e)
        {
            // Writes the report to a fixed file in the temporary folder, so each report overwrites
            // the last one.
            OnConsistencyPrintRequest(new ConsistencyReportArgs(ObvolorSettings.TemporaryFolder + "\\MyConsistency.pdf", _MyItemInfoList));
        }
        /// <summary>
        /// Mirrors the two Cascade boxes so that both panels show one setting; UpdateClbMore reads
        /// either box.
        /// </summary>
        private void CascadeChecksUpdated(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.Controls.CheckBoxX checkBoxX = sender as DevComponents.DotNetBar.Controls.CheckBoxX;
            if (checkBoxX!=null)
            {
                chkCascade2.Checked=chkCascadeMore.Checked = checkBoxX.Checked;
            }
        }
        /// <summary>
        /// Column numbers 1 and 2 follow the layout loaded from the ColumnInfo resource, so they
        /// must change if that layout does.
        /// </summary>
        private void fgProcs_AfterEdit(object sender, RowColEventArgs e)
        {
            ApprovalProcedure myProc = approvalProcedureBindingSource.Current as ApprovalProcedure;
            if (e.Col == 1) // RevNumber column has changed
            {
                _MyApproval.Refresh();
                approvalInfoBindingSource.ResetBindings(false);
                bool hvm = true;
                foreach (ApprovalProcedure ap in _MyApproval.MyProcedures)
                    hvm = hvm && !ap.RevNumber.Contains(" ?");
                CanApprove = hvm;
            }
            if (e.Col == 2) // DateColumn has changed
            {
                DateTime dt = DateTime.Parse(fgProcs[e.Row, e.Col].ToString());
                int mouserow = fgProcs.MouseRow;
                // Stops when the edit on the row under the mouse left the date equal to the bound
                // value. This case covers the second call from fgProcs_ComboCloseUp.
                if (e.Row == mouserow && myProc.RevDate == dt)
                    return;
                // Copies the current row's bound date, not the parsed cell text, to every
                // procedure.
                if (chkSetAllDates.Checked)
                {
                    foreach (ApprovalProcedure ap in _MyApproval.MyProcedures)
                        ap.RevDate = myProc.RevDate;
                    approvalProcedureBindingSource.ResetBindings(false);
                }
            }
        }

        private void btnModifyList_Click(object sender, EventArgs e)
        {
            pnlSelect.SendToBack();
        }

        /// <summary>
        /// Tries every procedure and lists the failures under one heading. The heading text is used
        /// only before the first name, and later names are only separated by line breaks.
        /// </summary>
        private void btnIncrement_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            string fmt = "Procedures that failed to increment\r\n\r\n";
            foreach (ApprovalProcedure ap in _MyApproval.MyProcedures)
                    if(!IncrementRev(ap))
                    {
                        sb.Append(fmt + ap.DisplayNumber);
                        fmt="\r\n";
                    }
            approvalProcedureBindingSource.ResetBindings(false);
            if (sb.Length > 0)
            {
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine("These will be marked with a question mark.");
                sb.Append("They need to be corrected before Approval can be run.");
                MessageBox.Show(sb.ToString(), "Increment Failures", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CanApprove = false;
            }
            else
                CanApprove = true;
        }
        /// <summary>
        /// Returns false, and then leaves the value unchanged or marked with " ?", when the form of
        /// the revision is not recognised.
        /// </summary>
        private bool IncrementRev(ApprovalProcedure ap)
        {
            bool inc = true;
            // Plain digits count up, so "12" gives "13". A digit string beyond the int range makes
            // int.Parse throw.
            if (Regex.IsMatch(ap.RevNumber, @"^[0-9]+$"))
                ap.RevNumber = (int.Parse(ap.RevNumber) + 1).ToString();
            else if (Regex.IsMatch(ap.RevNumber, @"^[0-9]*[a-yA-Y]+$"))
            {
                // The last letter moves to the next one, so "4b" becomes "4c" and "A" becomes "B".
                // The pattern allows letters up to y only, so z never steps past the alphabet.
                char c = ap.RevNumber[ap.RevNumber.Length - 1];
                c++;
                ap.RevNumber = ap.RevNumber.Substring(0, ap.RevNumber.Length - 1) + c.ToString();
            }
            else if (ap.RevNumber == string.Empty)
                ap.RevNumber = "1";
            else if (Regex.IsMatch(ap.RevNumber, @"^[0-9.]+[.][0-9]+$"))
            {
                // Only the last dot-separated part changes, so "2.3.9" becomes "2.3.10".
                string[] numArray = ap.RevNumber.Split(".".ToCharArray());
                string sep = "";
                string num = numArray[numArray.Length - 1];
                int len = num.Length;
                num = (int.Parse(num) + 1).ToString();
                // Keeps the part's original width with leading zeros, so "1.09" gives "1.10" and
                // "1.099" gives "1.100".
                num = num.PadLeft(len, '0');
                numArray[numArray.Length - 1] = num;
                StringBuilder sbnum = new StringBuilder();
                foreach (string str in numArray)
                {
                    sbnum.Append(sep + str);
                    sep = ".";
                }
                ap.RevNumber = sbnum.ToString();
            }
            else if (Regex.IsMatch(ap.RevNumber, @"[?]$"))
                inc = false;
            else
            {
                // Any other form is flagged, so "4z" becomes "4z ?". A value already ending in "?"
                // is not marked a second time.
                ap.RevNumber += " ?";
                inc = false;
            }
            return inc;
        }
	}
}
