/*
 * Shows a small status window that runs one PromsPrinter job, reports its progress, and then opens
 * the output or offers buttons to open it. The constructor builds the printer from the caller's
 * options, Load places the form and starts the timer, and the first timer tick does all the work
 * on the UI thread: it subscribes to status events, calls Print (offering retries on failure),
 * reports page-number problems, and then opens the results or closes. Settings such as DocReplace,
 * MakePlaceKeeper, MakeContinuousActionSummary, CloseWhenDone and CancelStop are read only in that
 * tick, so callers must set them before the form is shown. The frequent Application.DoEvents calls
 * keep the window painting while Print blocks the thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jaldalin.Print.Library;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    public partial class frmPDFStatusForm : Form
    {
        #region Fields
        /// <summary>
        /// Only the Cancel button sets this to true; this form never reads it, so any stopping
        /// happens in code that checks it.
        /// </summary>
        private bool _CancelPrinting = false;
        public bool CancelPrinting
        {
            get { return _CancelPrinting; }
            set { _CancelPrinting = value; }
        }
        /// <summary>
        /// Used only when OpenPDF is false: the tick then shows the placekeeper and closes instead
        /// of waiting for the Open buttons.
        /// </summary>
        private bool _CloseWhenDone = false;
        public bool CloseWhenDone
        {
            get { return _CloseWhenDone; }
            set { _CloseWhenDone = value; }
        }
        /// <summary>
        /// When true, the tick shows the Cancel button, skips clearing the page-number problem
        /// list, and skips the page-number report dialog.
        /// </summary>
        private bool _CancelStop = false;
        public bool CancelStop
        {
            get { return _CancelStop; }
            set { _CancelStop = value; }
        }

        private bool _Stop = false;
        public bool Stop
        {
            get { return _Stop; }
            set { _Stop = value; }
        }
        private string _PDFPath;
        public string PDFPath
        {
            get { return _PDFPath; }
            set { _PDFPath = value; }
        }
        private PromsPrinter _MyPromsPrinter;
        public PromsPrinter MyPromsPrinter
        {
            get { return _MyPromsPrinter; }
            set { _MyPromsPrinter = value; }
        }

        /// <summary>
        /// Chooses between opening the PDF and closing automatically, or revealing the Open PDF and
        /// Open Folder buttons.
        /// </summary>
        private bool _OpenPDF;
        public bool OpenPDF
        {
            get { return _OpenPDF; }
            set { _OpenPDF = value; }
        }
        private Point _NewLocation;
        Dictionary<int, byte[]> _DocReplace;
        private string _Prefix = "";
        /// <summary>
        /// Path returned by Print; null means the print failed. Both Open buttons use it.
        /// </summary>
        private string _PdfFile;
        public string Prefix
        {
            get { return _Prefix; }
            set { _Prefix = value; }
        }
        /// <summary>
        /// When true, the generated PDF is deleted instead of opened, leaving only the placekeeper
        /// or summary to be shown.
        /// </summary>
        private bool _OnlyShowContinuousActionSummary = false;
        public bool OnlyShowContinuousActionSummary
        {
            get { return _OnlyShowContinuousActionSummary; }
            set { _OnlyShowContinuousActionSummary = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Prefix is assigned first because the printer is built from the property. In DEMO release
        /// mode the watermark is forced to "Sample". DialogResult is preset to OK, and no path in
        /// this form changes it.
        /// </summary>
        public frmPDFStatusForm(ItemInfo myItem, string rev, string watermark, bool debugOutput, bool origPgBrk,
            bool openPDF, bool overWrite, string pdfPath, ChangeBarDefinition cbd,
            string pdfFile, Point newLocation, bool insertBlankPages, bool allOrAuto, string prefix, bool saveLinks, bool removeTrailingHardReturnsAndManualPageBreaks)
        {
            Prefix = prefix;
            OpenPDF = openPDF;
            InitializeComponent();
            MyPromsPrinter = new PromsPrinter(myItem, rev, (ObvolorSettings.ReleaseMode.Equals("DEMO")) ? "Sample" : watermark, debugOutput, origPgBrk,
                pdfPath + @"\\Compare", false, overWrite, cbd, pdfFile, insertBlankPages, allOrAuto, Prefix, saveLinks, removeTrailingHardReturnsAndManualPageBreaks);
            PDFPath = pdfPath; 
            this.Text = "Creating PDF of " + myItem.DisplayNumber;
            _NewLocation = newLocation;
            this.DialogResult = DialogResult.OK;       
        }
        #endregion 

        #region Properties
        public Dictionary<int, byte[]> DocReplace
        {
            get { return _DocReplace; }
            set { _DocReplace = value; }
        }
        /// <summary>
        /// Passes straight through to the printer, which the constructor always creates.
        /// </summary>
        public bool AllowAllWatermarks
        {
            get { return MyPromsPrinter.AllowAllWatermarks; }
            set { MyPromsPrinter.AllowAllWatermarks = value; }
        }
        #endregion 

        #region Methods
        /// <summary>
        /// A ProgressMax event sets the bar's upper limit, and each Progress event moves the bar
        /// and sets its text. The count shown is Progress + 1: Progress 2 with Maximum 10 reads
        /// "Processing X (3 of 10)". When Progress equals Maximum, the text is just the status.
        /// Every event also copies the status to the label.
        /// </summary>
        void pp_StatusChanged(object sender, PromsPrintStatusArgs args)
        {
            if (args.Type == PromsPrinterStatusType.ProgressMax)
            {
                pb.Maximum = args.Progress;
            }
            if (args.Type == PromsPrinterStatusType.Progress)
            {
                pb.Value = args.Progress;
                if (args.Progress == pb.Maximum)
                    pb.Text = args.MyStatus;
                else
                    pb.Text = string.Format("Processing {0} ({1} of {2})", args.MyStatus, args.Progress + 1, pb.Maximum);
            }
            MyStatus = args.MyStatus;
            Application.DoEvents();
        }

        /// <summary>
        /// The label is the only store for this value; each set repaints immediately, because the
        /// print blocks the message loop.
        /// </summary>
        public string MyStatus
        {
            get { return lblStatus.Text; }
            set
            {
                lblStatus.Text = value;
                Application.DoEvents();
            }
        }
        #endregion

        /// <summary>
        /// Starting the timer here means the job begins only after Load returns and the form can
        /// paint. A title of "Creating PDF of X" becomes "Creating Continuous Action Summary of X".
        /// </summary>
        private void frmPDFStatusForm_Load(object sender, EventArgs e)
        {
            this.Location = _NewLocation;
            tmrRun.Enabled = true;
            if (MakeContinuousActionSummary)
                this.Text = this.Text.Replace("PDF", "Continuous Action Summary");
        }

        private bool _MakePlaceKeeper = false;

        public bool MakePlaceKeeper
        {
            get { return _MakePlaceKeeper; }
            set { _MakePlaceKeeper = value; }
        }
        private bool _MakeContinuousActionSummary = false;

        public bool MakeContinuousActionSummary
        {
            get { return _MakeContinuousActionSummary; }
            set { _MakeContinuousActionSummary = value; }
        }

        private void tmrRun_Tick(object sender, EventArgs e)
        {
            // Disabled first, so the job runs once, even though the tick takes a long time.
            tmrRun.Enabled = false;
            if (CancelStop)
                btnCancel.Visible = true;
            Application.DoEvents();
            MyPromsPrinter.StatusChanged += new PromsPrinterStatusEvent(pp_StatusChanged);
            MyPromsPrinter.DocReplace = DocReplace;
            DateTime dt1 = DateTime.Now;
            // Pairs with ReportTransPageNumProblems below, so the report covers only this run.
            if(!CancelStop)
                PromsPrinter.ClearTransPageNumProblems();
            // Repeats Print while it returns null and the user answers Yes; answering No leaves
            // _PdfFile null, and the form closes.
            do
            {
                int indent = ProfileTimer.Push(">>>> MyPromsPrinter.Print");
                _PdfFile = MyPromsPrinter.Print(PDFPath, MakePlaceKeeper, MakeContinuousActionSummary);
                ProfileTimer.Pop(indent);
            } while (_PdfFile == null && MessageBox.Show("Try Again?", "PDF Creation Failed",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
            if (_PdfFile == null)
            {
                Close();
                return;
            }
            if (!CancelStop) // others are still running and the dialog below would hang the cancel or time out
            {
                // On Yes, the first pre-page-number PDF is opened, and the second only if the
                // first exists.
                if (PromsPrinter.ReportTransPageNumProblems() == DialogResult.Yes)
                {
                    if (MyPromsPrinter.BeforePageNumberPdf != null)
                    {
                        ShellFile.Open(MyPromsPrinter.BeforePageNumberPdf);
                        if(MyPromsPrinter.BeforePageNumber2Pdf != null)
                            ShellFile.Open(MyPromsPrinter.BeforePageNumber2Pdf);
                    }
                }
            }
            DateTime dt2 = DateTime.Now;
            MyStatus = _PdfFile + " created.";
            MyStatus = string.Format("{0} created in {1:0.} milliseconds", _PdfFile, new TimeSpan(dt2.Ticks - dt1.Ticks).TotalMilliseconds);
            if (OpenPDF)
            {
                OpenPDFandPlacekeeper(_PdfFile);
                Close();
            }
            else
            {
                btnOpenFolder.Visible = btnOpenPDF.Visible = true;
                if (CloseWhenDone)
                {
                    OpenPDFandPlacekeeper(null); // --- just show placekeeper
                    Close();
                }
            }
        }

        private void btnOpenPDF_Click(object sender, EventArgs e)
        {
            OpenPDFandPlacekeeper(_PdfFile);
            Close();
        }
        /// <summary>
        /// A null or empty path skips opening the file. WaitForInputIdle lets the viewer start
        /// before the placekeeper appears. Each delay is a configured number of seconds turned into
        /// milliseconds: the default 3.0 gives 3000 ms, and 2.5 gives 2500. Sleep blocks the form
        /// for that time.
        /// </summary>
        private void OpenPDFandPlacekeeper(string pdffile)
        {
            if (pdffile != null && pdffile != "" && !OnlyShowContinuousActionSummary)
            {
                System.Diagnostics.Process p = ShellFile.Open(pdffile);
                if (p != null)
                    p.WaitForInputIdle();
            }
            if(OnlyShowContinuousActionSummary && !string.IsNullOrEmpty(pdffile))
                System.IO.File.Delete(pdffile);
            if (MyPromsPrinter.MyPlacekeeper != null)
            {
                float delay = ObvolorSettings.GetCommandFloat("PlacekeeperDelay", 3.0f);
                int delayms = (int)(1000 * delay);
                System.Threading.Thread.Sleep(delayms);
                MyPromsPrinter.MyPlacekeeper.Visible();
            }
            // The message box must be dismissed before the wait and the reveal continue; the
            // default 1.0 second gives 1000 ms.
            if (MyPromsPrinter.MyContActSummary != null)
            {
               string msg = "The Continuous Action Summary will be opened in MS Word.\n\nYou can make modifications and copy it into a PROMS Word section.";
               MessageBox.Show(msg, "Continuous Action Summary");
                // WaitForInputIdle doesn't seem to work, need to pause for a bit before calling .Visible()
                float delay = ObvolorSettings.GetCommandFloat("ContActSummaryDelay", 1.0f);
                int delayms = (int)(1000 * delay);
                System.Threading.Thread.Sleep(delayms);
                MyPromsPrinter.MyContActSummary.Visible();
            }
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            // "/select," opens the folder with the file highlighted; without Explorer the folder is opened.
            if (Environment.OSVersion.Platform == PlatformID.Unix) Jaldalin.Base.Library.ShellFile.Open(System.IO.Path.GetDirectoryName(_PdfFile));
            else System.Diagnostics.Process.Start("Explorer", "/select," + _PdfFile);
            OpenPDFandPlacekeeper(null); // --- just show placekeeper
            Close();
        }

        /// <summary>
        /// Only sets the flag and disables the button; the form itself does not stop the running
        /// Print.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelPrinting = true;
            btnCancel.Text = "Cancelled";
            btnCancel.Enabled = false;
        }
    }
}
