/*
 * Collects a batch of procedures picked for approval and approves them together. ApprovalInfo
 * holds the settings shared by the batch (revision type, stage, note, PDF viewing) and a list of
 * ApprovalProcedure entries, each carrying the revision number and date read from its procedure
 * config. AddProcedure, RemoveProcedure and DeleteProcedure change that list and call Refresh,
 * which recomputes CanIncrement. Approve first warns about reverting approved revisions. For each
 * procedure it then clears the temporary PDFs, finds or makes the Revision, optionally builds a
 * summary-of-changes PDF, records a Check, prints the procedure, stores the PDFs in a new Version
 * and writes the revision back to the procedure config.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WELDAZA.CSLA.Library;
using Jaldalin.Base.Library;
using Jaldalin.Print.Library;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Data.SqlClient;

namespace WELDAZA
{
    /// <summary>
    /// One procedure in the approval batch, holding the revision number and date that will be
    /// stamped on its printed output.
    /// </summary>
    public class ApprovalProcedure
    {
        private ProcedureInfo _ProcInfo;
        private string _RevNumber;
        private DateTime _RevDate;
        public ProcedureInfo ProcInfo
        {
            get { return _ProcInfo; }
            set { _ProcInfo = value; }
        }
        public string RevNumber
        {
             get { return _RevNumber; }
            set
            {
                // The value is trimmed before it is compared and stored, so " 3 " and "3" count as
                // the same number; a null value throws on Trim.
                if (value.Trim() != _RevNumber)
                {
                    _RevNumber = value.Trim();
                }
            }
        }
        public DateTime RevDate
        {
            get { return _RevDate; }
            set { _RevDate = value; }
        }
        public string RevNumAndDate
        {
            get
            {
                // When the plant format asks for a revision date, number 3 prints as "3/" followed
                // by the date in M/d/yyyy form; otherwise only "3" is printed.
                if (ProcInfo.ActiveFormat.PlantFormat.FormatData.PrintData.DoRevDate)
                    return RevNumber + "/" + RevDate.ToString("M/d/yyyy");
                else
                    return RevNumber;
            }
        }
        public string DisplayNumber { get { return ProcInfo.DisplayNumber; } }
        public override string ToString()
        {
            // Tab-separated display number, revision number and date, each on one line of text.
            return string.Format("{0}\t{1}\t{2:M/d/yyyy}", ProcInfo.DisplayNumber, _RevNumber, _RevDate);
        }
        public ApprovalProcedure(ProcedureInfo proc)
        {
            //make sure procedure config contains the selected unit
            proc.ProcedureConfig.SelectedSlave = proc.MyDocVersion.DocVersionConfig.SelectedSlave;
            ProcInfo = proc;
            // An empty stored revision becomes "0", which also lets Refresh treat a never-revised
            // procedure as numeric.
            RevNumber = proc.ProcedureConfig.Print_Rev == string.Empty ? "0" : proc.ProcedureConfig.Print_Rev;
            string s = proc.ProcedureConfig.Print_RevDate;
            // An empty stored date falls back to today, and text that will not parse falls back to
            // now, so RevDate always ends up with a usable value.
            if (s == string.Empty)
                s = System.DateTime.Now.ToString("M/d/y");
            DateTime t;
            if (!DateTime.TryParse(s, out t))
                t = DateTime.Now;
            RevDate = t;
        }
    }
    /// <summary>
    /// Signature of the StatusUpdated event; the sender is the ApprovalInfo doing the approval.
    /// </summary>
    public delegate void ApprovalStatusChangeEvent(ApprovalInfo sender, ApprovalMessageArgs e);
    /// <summary>
    /// Carries one status text, such as the "Processing ..." line that Approve sends for each
    /// procedure.
    /// </summary>
    public class ApprovalMessageArgs : EventArgs
    {
        private string _MyStatus;
        public ApprovalMessageArgs(string msg)
        {
            _MyStatus = msg;
        }
        public string MyStatus
        {
            get { return _MyStatus; }
            set
            {
                _MyStatus = value;
            }
        }
    }
    public class ApprovalInfo
    {
        public event ApprovalStatusChangeEvent StatusUpdated;
        /// <summary>
        /// Raises StatusUpdated only when a handler is attached. Approve calls it once per
        /// procedure, before that procedure's files are touched.
        /// </summary>
        public void OnStatusUpdated(ApprovalInfo sender, ApprovalMessageArgs e)
        {
            if (StatusUpdated != null)
                StatusUpdated(sender, e);
        }
        private SessionInfo _MySessionInfo;
        private int _RevType;
        private string _RevNumber;
        private DateTime? _RevDate;
        private int _RevStage;
        private string _RevNote;
        private bool _ViewPDF;
        private string _MsgNumber;
        private string _MsgDate;
        /// <summary>
        /// Set by Refresh: true only while every revision number in the batch parses as an integer.
        /// </summary>
        private bool _CanIncrement;
        private List<ApprovalProcedure> _MyProcedures;
        /// <summary>
        /// Handed to the export dialog when an approved stage saves its XML copy.
        /// </summary>
        private frmWELDAZA _MyFrmWELDAZA = null;
        public frmWELDAZA MyFrmWELDAZA { get { return _MyFrmWELDAZA; } set { _MyFrmWELDAZA = value; } }

        public ApprovalInfo(frmWELDAZA myFrmWELDAZA)
        {
            MyFrmWELDAZA = myFrmWELDAZA;
            _MyProcedures = new List<ApprovalProcedure>();
        }
        public SessionInfo MySessionInfo
        {
            get { return _MySessionInfo; }
            set { _MySessionInfo = value; }
        }

        public int RevType
        {
            get { return _RevType; }
            set { _RevType = value; }
        }

        public string RevNumber
        {
            get { return _RevNumber; }
            set { _RevNumber = value; }
        }

        public DateTime? RevDate
        {
            get { return _RevDate.HasValue ? _RevDate.Value : _RevDate; }
            set { _RevDate = value; }
        }

        public int RevStage
        {
            get { return _RevStage; }
            set { _RevStage = value; }
        }

        public string RevNote
        {
            get { return _RevNote; }
            set { _RevNote = value; }
        }
        public bool ViewPDF
        {
            get { return _ViewPDF; }
            set { _ViewPDF = value; }
        }
        public string MsgNumber
        {
            get { return _MsgNumber; }
            set { _MsgNumber = value; }
        }
        public string MsgDate
        {
            get { return _MsgDate; }
            set { _MsgDate = value; }
        }
        public bool CanIncrement
        {
            get { return _CanIncrement; }
            set { _CanIncrement = value; }
        }
        /// <summary>
        /// Returns the live list. Items added or removed directly on it do not rerun Refresh, so
        /// CanIncrement can go stale.
        /// </summary>
        public List<ApprovalProcedure> MyProcedures
        {
            get { return _MyProcedures; }
        }
        /// <summary>
        /// Left-pads the first captured group with zeros to five characters, so "42" becomes
        /// "00042". A group longer than five characters gives PadLeft a negative count, and PadLeft
        /// throws.
        /// </summary>
        private static string FormatRev(System.Text.RegularExpressions.Match m)
        {
            return "".PadLeft(5 - m.Groups[1].Value.Length, '0') + m.Groups[1].Value;
        }
        /// <summary>
        /// The ApprovalProcedure constructor copies the unit selection and reads the stored
        /// revision. Duplicates are not checked here; ProcedureExists does that by ItemID.
        /// </summary>
        public void AddProcedure(ProcedureInfo proc)
        {
            ApprovalProcedure ap = new ApprovalProcedure(proc);
            MyProcedures.Add(ap);
            Refresh();
        }
        /// <summary>
        /// Matches by reference to the same ProcedureInfo object, while ProcedureExists and
        /// DeleteProcedure match by ItemID. When nothing matches, Remove(null) leaves the list as
        /// it was.
        /// </summary>
        public void RemoveProcedure(ProcedureInfo pi)
        {
            ApprovalProcedure ap = null;
            foreach (ApprovalProcedure apit in MyProcedures)
            {
                if (apit.ProcInfo == pi)
                {
                    ap = apit;
                    break;
                }
            }
            MyProcedures.Remove(ap);
            Refresh();
        }
        public bool ProcedureExists(ProcedureInfo pi)
        {
            foreach (ApprovalProcedure apit in MyProcedures)
            {
                if (apit.ProcInfo.ItemID == pi.ItemID)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Recomputes CanIncrement. "3" and "4" give true, but "3" and "4A" give false. An empty
        /// list gives true. After the first failure the &amp;&amp; skips the remaining TryParse
        /// calls.
        /// </summary>
        public void Refresh()
        {
            bool b = true;
            int i = 0;
            foreach (ApprovalProcedure aa in MyProcedures)
            {
                b = b && int.TryParse(aa.RevNumber, out i);
            }
            _CanIncrement = b;
        }
        /// <summary>
        /// When several entries share the ItemID, the last one found is removed. Refresh runs only
        /// if something was removed.
        /// </summary>
        public void DeleteProcedure(ProcedureInfo pi)
        {
            ApprovalProcedure ap = null;
            foreach (ApprovalProcedure api in MyProcedures)
            {
                if (api.ProcInfo.ItemID == pi.ItemID) ap = api;
            }
            if (ap != null)
            {
                MyProcedures.Remove(ap);
                Refresh();
            }

        }
        public bool CanApprove //enable Approve button only if the following is true
        {
            get
            {
                //If we've got no RevisionType,No RevisionNumber or Stage
                //the "Approve" button will be disabled
                return RevType > 0 && RevNumber != string.Empty && RevStage > 0;
            }
        }
        /// <summary>
        /// Orders revision strings piece by piece: a leading digit run, then a letter run, then a
        /// run of other characters, repeating until either string is used up. Returns a negative,
        /// zero or positive value like CompareTo. For example "2A" against "10" compares 2 with 10
        /// and returns -1.
        /// </summary>
        public int FancyShmancyRevCompare(string s1, string s2)
        {
            if (s1 == s2)
                return 0;
            while (s1 != string.Empty && s2 != string.Empty)
            {
                System.Text.RegularExpressions.Match m1 = System.Text.RegularExpressions.Regex.Match(s1, "^[0-9]+");
                System.Text.RegularExpressions.Match m2 = System.Text.RegularExpressions.Regex.Match(s2, "^[0-9]+");
                int i1, i2;
                // Both strings start with digits, so the runs are compared as numbers and "10"
                // ranks above "9". Equal numbers are cut off both strings.
                if (m1.Length > 0 && m2.Length > 0)
                {
                    i1 = int.Parse(m1.Value);
                    i2 = int.Parse(m2.Value);
                    if (i1 < i2) return -1;
                    if (i1 > i2) return 1;
                    s1 = s1.Substring(m1.Length);
                    s2 = s2.Substring(m2.Length);
                }
                else
                {
                    // Only one side starts with digits, and that side ranks higher.
                    if (m1.Length > 0) return 1;
                    if (m2.Length > 0) return -1;
                }
                m1 = System.Text.RegularExpressions.Regex.Match(s1, "^[A-Za-z]+");
                m2 = System.Text.RegularExpressions.Regex.Match(s2, "^[A-Za-z]+");
                int c = 0;
                // A longer letter run ranks higher, so "1AA" is above "1B". Runs of equal length
                // are compared with CompareTo.
                if (m1.Length > 0 && m2.Length > 0)
                {
                    if (m1.Length > m2.Length) return 1;
                    if (m1.Length < m2.Length) return -1;
                    c = m1.Value.CompareTo(m2.Value);
                    if (c != 0)
                        return c;
                    s1 = s1.Substring(m1.Length);
                    s2 = s2.Substring(m2.Length);
                }
                else
                {
                    if (m1.Length > 0) return 1;
                    if (m2.Length > 0) return -1;
                }
                m1 = System.Text.RegularExpressions.Regex.Match(s1, @"^[^0-9A-Za-z]+");
                m2 = System.Text.RegularExpressions.Regex.Match(s2, @"^[^0-9A-Za-z]+");
                // Runs of punctuation or spaces are compared as text. Equal runs are cut off and
                // the loop goes on with what remains.
                if (m1.Length > 0 && m2.Length > 0)
                {
                    c = m1.Value.CompareTo(m2.Value);
                    if (c != 0)
                        return c;
                    s1 = s1.Substring(m1.Length);
                    s2 = s2.Substring(m2.Length);
                }
                else
                {
                    if (m1.Length > 0) return 1;
                    if (m2.Length > 0) return -1;
                }
            }
            // Reached when either string is empty. For "1" against "1A", the digits match, s1
            // becomes empty, and "" against "A" is negative.
            return s1.CompareTo(s2);
        }
        /// <summary>
        /// Returns false if the user declines the revert warning, or cancels replacing an existing
        /// revision. Procedures processed before a cancel stay approved. Otherwise returns true. A
        /// failed delete in TryToDelete ends the loop with the remaining procedures unprocessed.
        /// </summary>
        public bool Approve(System.Drawing.Point location)
        {
            // Viewing is kept only for a single-procedure batch. The flag stays cleared after this
            // call.
            ViewPDF &= MyProcedures.Count == 1;
            StringBuilder sb = new StringBuilder();
            StageInfo toThisStage = StageInfo.GetJustStage(RevStage);
            foreach (ApprovalProcedure ap in MyProcedures)
            {
                ProcedureInfo pi = ap.ProcInfo;
                RevisionInfo ri = pi.MyDocVersion.DocVersionConfig.SelectedSlave > 0 ? RevisionInfo.GetCurrentByItemIDandUnitID(pi.ItemID, pi.MyDocVersion.DocVersionConfig.SelectedSlave) : RevisionInfo.GetCurrentByItemID(pi.ItemID); //We want to check against the current revisions of the checkboxes we're approving - not just by itemID
                // ri is null for a procedure with no current revision, so it never adds to the
                // warning.
                if (ri != null)
                {
                    VersionInfo vi = ri.LatestVersion;
                    // The warning case: the same revision number is already current and its latest
                    // version is in an approved stage, while the target stage is not approved.
                    // Going ahead would move that approved revision back.
                    if (ap.RevNumber == ri.RevisionNumber && toThisStage.IsApproved == 0 && vi.MyStage.IsApproved == 1)
                        sb.AppendLine(string.Format("{0} - '{1}'", ap.ProcInfo.DisplayNumber, vi.MyStage.Name));
                }
            }
            // All affected procedures are listed in one Yes/No prompt. Answering No returns before
            // anything is changed.
            if (sb.Length > 0)
            {
                sb.Insert(0, string.Format("The following procedures will be reverted to '{0}'\r\n\r\n", toThisStage.Name));
                sb.AppendLine("\r\nThis will restore change bars and summary of change results!");
                sb.AppendLine("\r\nIf you do not want this to occur, answer No to this dialog \r\nand then change the revision number to create a new revision.");
                sb.Append(string.Format("\r\nAre you sure you want to revert to '{0}'?", toThisStage.Name));
                DialogResult dr = MessageBox.Show(sb.ToString(), string.Format("Revert to {0}", toThisStage.Name), MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                if (dr == DialogResult.No) return false;
            }
            // Second pass, which does the work for each procedure in list order.
            foreach (ApprovalProcedure ap in MyProcedures)
            {
                ProcedureInfo pi = ap.ProcInfo;
                OnStatusUpdated(this, new ApprovalMessageArgs(string.Format("Processing {0}", pi.DisplayNumber)));
                // Both temporary files are named from PDFNumber. They are deleted first so that an
                // old file is not read back as the new output.
                string summaryPDF = string.Format(@"{0}\{1} Summary of Changes.pdf", ObvolorSettings.TemporaryFolder, pi.PDFNumber);
                string myFileName = string.Format("{0}.pdf", pi.PDFNumber);
                string myPDF = string.Format(@"{0}\{1}", ObvolorSettings.TemporaryFolder, myFileName);
                if (!TryToDelete(summaryPDF)) break;
                if (!TryToDelete(myPDF)) break; //just because we deleted one, doesn't mean we'll always be able to delete them
                RevisionInfo ri = pi.MyDocVersion.DocVersionConfig.SelectedSlave > 0 ? RevisionInfo.GetCurrentByItemIDandUnitID(pi.ItemID, pi.MyDocVersion.DocVersionConfig.SelectedSlave) : RevisionInfo.GetCurrentByItemID(pi.ItemID);
                // ri is null the first time revising a modified approved procedure
                DateTime myDTS = pi.DTS; //dts will be same as item dts unless there's a change bar override
                string pdtsString = (pi.MyConfig as ProcedureConfig).Print_ChangeBarDate;  //set it to the previous change bar date
                if ((pdtsString ?? "") != "") myDTS = DateTime.Parse(pdtsString); //this should allow passing back a null into pdts
                // Picks the change-bar start date. Re-approving the same approved revision reuses
                // its history start date. A new number after an approved revision uses that
                // revision's timestamp. Otherwise the item timestamp is used, or the change-bar
                // override if one is stored.
                if (ri != null && ap.RevNumber == ri.RevisionNumber && ri.LatestVersion.MyStage.IsApproved == 1)
                {
                    myDTS = ri.MyConfig.History_StartDate; //set it to the previous history start date
                }
                else
                {
                    if (ri != null && ap.RevNumber != ri.RevisionNumber && ri.LatestVersion.MyStage.IsApproved == 1)
                        myDTS = ri.DTS;  //set it to dts of Revision, not item
                }
                Revision r = null;
                // With a unit selected, the revision is looked up per unit, and a new revision
                // records the unit in its config along with the start date.
                if (ap.ProcInfo.MyDocVersion.DocVersionConfig.SelectedSlave > 0)
                {
                    r = Revision.GetByItemIDAndRevisionNumberAndUnitID(pi.ItemID, ap.RevNumber, ap.ProcInfo.MyDocVersion.DocVersionConfig.SelectedSlave);
                    if (r == null)
                    {
                        RevisionConfig rc = new RevisionConfig();
                        rc.History_StartDate = myDTS;
                        rc.Applicability_Index = ap.ProcInfo.MyDocVersion.DocVersionConfig.SelectedSlave;
                        r = Revision.MakeRevision(pi.ItemID, this.RevType, ap.RevNumber, ap.RevDate, this.RevNote, rc.ToString(), DateTime.Now, ObvolorSettings.UserID);
                    }
                    else
                    {
                        // An existing revision is reused as is. The user is asked only when its
                        // note or date differ, and only then is it updated and saved.
                        if (r.Notes != this.RevNote || r.RevisionDate != ap.RevDate)
                        {
                            if (MessageBox.Show("Replace Existing Revision " + ap.RevNumber + "\r\n\r\nChange the Rev Number to create a new revision.", "Replace Existing", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) return false;
                            r.Notes = this.RevNote;
                            r.RevisionDate = ap.RevDate;
                            r = r.Save();
                        }
                    }
                }
                else
                {
                    r = Revision.GetByItemIDAndRevisionNumber(pi.ItemID, ap.RevNumber);
                    if (r == null)
                    {
                        RevisionConfig rc = new RevisionConfig();
                        rc.History_StartDate = myDTS;
                        r = Revision.MakeRevision(pi.ItemID, this.RevType, ap.RevNumber, ap.RevDate, this.RevNote, rc.ToString(), DateTime.Now, ObvolorSettings.UserID);
                    }
                    else
                    {
                        if (r.Notes != this.RevNote || r.RevisionDate != ap.RevDate)
                        {
                            if (MessageBox.Show("Replace Existing Revision " + ap.RevNumber + "\r\n\r\nChange the Rev Number to create a new revision.", "Replace Existing", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) return false;
                            r.Notes = this.RevNote;
                            r.RevisionDate = ap.RevDate;
                            r = r.Save();
                        }
                    }
                }
                // Create Summary of Changes PDF
                byte[] arrSummary = null;
                // Asked once per procedure. A No answer, or a failure inside CreateSummary, leaves
                // arrSummary null.
                if (MessageBox.Show("Do you want to save the Summary of Changes along with the Approved PDF?","Create Summary of Changes",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
                    arrSummary = CreateSummary(ref pi, summaryPDF, myDTS);
                // One timestamp shared by the Check and the Version, so both records carry the
                // same time.
                DateTime myNow = DateTime.Now;
                // Save Check for this Revision
                Check c = Check.MakeCheck(r, Stage.GetJustStage(this.RevStage), RevisionInfo.BuildRevisionChecks(pi), myNow, ObvolorSettings.UserID);
                // Create PDF
                string StageApproveTo = Stage.GetJustStage(this.RevStage).IsApproved > 0 ? null : Stage.GetJustStage(this.RevStage).Name;
                // The stage name is passed only for a non-approved stage; an approved stage passes
                // null.
                frmPDFStatusForm frmPDFStatus = new frmPDFStatusForm(pi, ap.RevNumAndDate, StageApproveTo, false, false, this.ViewPDF,/*signApproved: */true,
                    ObvolorSettings.TemporaryFolder,
                    new ChangeBarDefinition(pi.MyDocVersion.MyConfig as DocVersionConfig,pi.ActiveFormat),
                    myFileName, location, pi.MyDocVersion.DocVersionConfig.Print_AddBlankPagesWhenUsingDuplexFoldouts,true,"",false,false);
                frmPDFStatus.AllowAllWatermarks = true;  // Approve allows you to select a user and remove watermarks
                frmPDFStatus.CloseWhenDone = !ViewPDF;
                frmPDFStatus.DocReplace = new Dictionary<int, byte[]>(); // needed for approved unapproved exports as well 
                // Modal: the method waits here until the status form has written the PDF into the
                // temporary folder.
                frmPDFStatus.ShowDialog();
                // Reads back the file the status form wrote under myFileName. If it is missing,
                // FileInfo.Open throws.
                FileInfo fi = new FileInfo(myPDF);
                System.IO.FileStream fs = fi.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Byte[] arrPDF = new Byte[fi.Length];
                fs.Read(arrPDF, 0, arrPDF.Length);
                fs.Close();
                // Create Version for PDF
                WELDAZA.CSLA.Library.Version v = WELDAZA.CSLA.Library.Version.MakeVersion(r, Stage.GetJustStage(this.RevStage), arrPDF, arrSummary, myNow, ObvolorSettings.UserID);
                StageInfo selstage = StageInfo.GetJustStage(this.RevStage);
                // The unit selection is set to 0 during the export and config update, then put
                // back. The saved value is what gets written into the procedure config.
                int tempSlave = pi.MyDocVersion.DocVersionConfig.SelectedSlave; //Bug 16616                                    
                pi.MyDocVersion.DocVersionConfig.SelectedSlave = 0;
                // Approved stage: the version also keeps an XML export, the change-bar date moves
                // to now, and change-bar overrides are cleared. Other stages keep myDTS as the
                // change-bar date.
                if (selstage.IsApproved == 1) // if revision stage is approved
                {
                    // Save a copy of the exportfile as the ApprovedProcedureXML
                    dlgExportImport dlg = new dlgExportImport("Export", pi, MyFrmWELDAZA);
                    // The replacement documents gathered while printing are handed to the export.
                    // Both references are then dropped.
                    dlg.DocReplace = frmPDFStatus.DocReplace; //11818
                    XmlDocument doc = new XmlDocument();
                    dlg.ExportItem(doc, pi, "procedure");
                    frmPDFStatus.DocReplace = dlg.DocReplace = null; // don't need anymore
                    v.ApprovedXML = doc.OuterXml;
                    v.Save();
                    dlg.Dispose();
                    UpdateProcedureConfig(pi, ap.RevNumber, ap.RevDate, DateTime.Now, tempSlave);
                    pi.ClearChangeBarOverrides();   // Bug 7837
                }
                else UpdateProcedureConfig(pi, ap.RevNumber, ap.RevDate, myDTS, tempSlave);
                pi.MyDocVersion.DocVersionConfig.SelectedSlave = tempSlave;
            }
            return true;
        }
        /// <summary>
        /// Replaces the caller's pi, through ref, with a reload that includes children. Sets its
        /// change-bar date to myDTS and fetches content and annotation audits from that date.
        /// Builds the report into summaryPDF and returns the file's bytes. The rest of Approve
        /// keeps using the reloaded procedure.
        /// </summary>
        private byte[] CreateSummary(ref ProcedureInfo pi, string summaryPDF, DateTime myDTS)
        {
            try
            {
                ContentAuditInfoList cail;
                AnnotationAuditInfoList aail;
                if (pi.MyDocVersion.DocVersionConfig.SelectedSlave > 0)
                {
                    pi = ProcedureInfo.GetItemAndChildrenByUnit(pi.ItemID, 0, pi.MyDocVersion.DocVersionConfig.SelectedSlave);
                    pi.ChangeBarDate = myDTS;
                    cail = ContentAuditInfoList.GetSummaryByUnit(pi.ItemID, pi.ItemID, false, pi.MyDocVersion.DocVersionConfig.SelectedSlave, pi.ChangeBarDate);
                    aail = AnnotationAuditInfoList.GetChronologyByUnit(pi.ItemID, pi.ItemID, pi.MyDocVersion.DocVersionConfig.SelectedSlave, pi.ChangeBarDate);
                }
                else
                {
                    // With no unit selected, formats that use transition modifiers still load
                    // through the by-unit call, passing the current selection (0 here).
                    if (pi.ActiveFormat.PlantFormat.FormatData.TransData.UseTransitionModifier)
                        pi = ProcedureInfo.GetItemAndChildrenByUnit(pi.ItemID, 0, pi.MyDocVersion.DocVersionConfig.SelectedSlave);
                    else
                        pi = ProcedureInfo.GetItemAndChildren(pi.ItemID);
                    pi.ChangeBarDate = myDTS;
                    cail = ContentAuditInfoList.GetSummary(pi.ItemID, pi.ItemID, false, pi.ChangeBarDate);
                    aail = AnnotationAuditInfoList.GetChronology(pi.ItemID, pi.ItemID, pi.ChangeBarDate);
                }
                PDFChronologyReport pcr = new PDFChronologyReport(summaryPDF, pi, cail, aail);
                pcr.BuildSummary(ViewPDF);
                FileInfo fi = new FileInfo(summaryPDF);
                System.IO.FileStream fs = fi.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Byte[] arrPDF = new Byte[fi.Length];
                fs.Read(arrPDF, 0, arrPDF.Length);
                fs.Close();
                return arrPDF;
            }
            catch (Exception e1)
            {
                // Walks inner exceptions down to the first SqlException, or to the innermost one,
                // so the message shown is the underlying cause.
                while (!(e1 is SqlException) && e1.InnerException != null)
                    e1 = e1.InnerException;
                MessageBox.Show(e1.Message + "\r\n\r\nApproval will continue without the Summary of Change Report", e1.GetType().Name + " while trying to create Summary of Changes.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // null lets Approve save the version without a summary.
                return null;
            }
        }
        /// <summary>
        /// Returns true once the file is absent, whether it was never there or has been deleted.
        /// Each failed delete asks the user to close the file. From the third failure on, the
        /// message adds louder warnings. Cancel returns false; OK lets pending UI messages run and
        /// tries again.
        /// </summary>
        private bool TryToDelete(string pdfFile)
        {
            int errno = 0;
            while (File.Exists(pdfFile))
            {
                try
                {
                    File.Delete(pdfFile);
                    return true;
                }
                catch
                {
                    errno++;
                    StringBuilder sbmsg = new StringBuilder();
                    sbmsg.AppendLine("Could not create");
                    sbmsg.AppendLine();
                    sbmsg.AppendLine(pdfFile + ".");
                    sbmsg.AppendLine();
                    sbmsg.AppendLine("If it is open, close and retry.");
                    if (errno >= 3)
                    {
                        sbmsg.Insert(0, "PAY ATTENTION!!!\r\n\r\n"); sbmsg.AppendLine("\r\n\r\nFIRST CLOSE IT, THEN PRESS THE OK BUTTON!!!");
                    }
                    if (MessageBox.Show(sbmsg.ToString(), "Error on CreatePdf",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                    {
                        return false;
                    }
                    Application.DoEvents();
                }
            }
            return true;
        }
        /// <summary>
        /// Writes the given timestamp onto the stored item and saves it.
        /// </summary>
        private void UpdateProcedureDTS(ProcedureInfo pi, DateTime dts)
        {
            // Reset the DTS to match the revision date
            using (Item item = Item.Get(pi.ItemID))
            {
                item.DTS = dts;
                item.Save();
            }
        }

        /// <summary>
        /// Returns silently if the config is not a ProcedureConfig. Otherwise stores the unit, the
        /// revision number, the date as MM/dd/yyyy and the change-bar date with time. The config
        /// text is then saved on the item's content under the current user. The ApprovalProcedure
        /// constructor reads these values back.
        /// </summary>
        private void UpdateProcedureConfig(ProcedureInfo procedureInfo, string revNumber, DateTime revDate, DateTime dts, int selectedSlave)
        {
            ProcedureConfig pc = procedureInfo.MyConfig as ProcedureConfig;
            if (pc == null) 
                return;
            pc.SelectedSlave = selectedSlave;
            pc.Print_Rev = revNumber;
            pc.Print_RevDate = revDate.ToString("MM/dd/yyyy");
            pc.Print_ChangeBarDate = dts.ToString("MM/dd/yyyy HH:mm:ss");
            // dts allows saving for setting up overrides or saving a description etc from Content Editor
            using (Item item = Item.Get(procedureInfo.ItemID))
            {
                item.MyContent.Config = pc.ToString();
                item.UserID = ObvolorSettings.UserID;
                item.Save();
            }
        }
    }
    /// <summary>
    /// Pairs a revision type id with its display name.
    /// </summary>
    public class RevType
    {
        private int _TypeID;
        private string _TypeName;
        public int TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }

        public string TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }
        public RevType(int i, string s)
        {
            _TypeID = i;
            _TypeName = s;
        }
    }
    /// <summary>
    /// A plain list of revision types, with no extra behaviour.
    /// </summary>
    public class RevTypes : List<RevType>
    {
        public RevTypes()
        {
        }
    }
    public delegate void DisplayConsistencyReportEvent(object sender, ConsistencyReportArgs args);
    /// <summary>
    /// Carries the report name and the items to list when a consistency report is shown.
    /// </summary>
    public class ConsistencyReportArgs : System.EventArgs
    {
        private string _ReportName;
        private ItemInfoList _MyItems;
        public string ReportName
        {
            get { return _ReportName; }
            set 
            { 
                _ReportName = value; 
            }
        }
        public ItemInfoList MyItems
        {
            get { return _MyItems; }
            set 
            { 
                _MyItems = value; 
            }
        }
        public ConsistencyReportArgs(string reportName, ItemInfoList myItems)
        {
            _ReportName = reportName;
            _MyItems = myItems;
        }
    }
}
