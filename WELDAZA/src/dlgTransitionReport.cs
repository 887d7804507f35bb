/*
 * Builds a transition report PDF for either a folder or a single procedure and shows its progress
 * on up to three bars. The constructors pick which panels stay visible, Load creates the
 * PDFTransitionReport and sets the first bar maximums, and a start timer then runs the build.
 * During the build, the report's events drive the bars, pumping the message loop each time. A
 * finish timer closes the dialog and opens the PDF written under the user's Personal folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Jaldalin.Print.Library;
using Jaldalin.Base.Library;

using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    public partial class dlgTransitionReport : Form
    {
        /// <summary>
        /// Exactly one of folderInfo and procedureInfo is set, by the chosen constructor; Load and
        /// the start timer branch on whether folderInfo is null.
        /// </summary>
        private FolderInfo folderInfo = null;
        private ProcedureInfo procedureInfo = null;
        private PDFTransitionReport rpt;
        /// <summary>
        /// Filled only on the folder path, with the doc versions collected by LoadDocVersionList.
        /// </summary>
        private List<DocVersionInfo> lstDocVersions;

        public dlgTransitionReport(FolderInfo fi)
        {
            InitializeComponent();
            folderInfo = fi;
            lstDocVersions = new List<DocVersionInfo>();
            LoadDocVersionList(folderInfo);
            // With a single doc version there is no set-level progress to show, so that panel is
            // hidden and the form shrinks by its 86 pixels.
            if (lstDocVersions.Count == 1)
            {
                pnlVersions.Visible = false;
                this.Height -= pnlVersions.Height;
            }
        }
        public dlgTransitionReport(ProcedureInfo pi)
        {
            InitializeComponent();
            procedureInfo = pi;
            // Only the Fill-docked transitions panel stays; 258 - 86 - 86 leaves 86 pixels of
            // client height.
            pnlVersions.Visible = pnlProcs.Visible = false;
            this.Height = this.Height - pnlVersions.Height - pnlProcs.Height;
        }
        private void dlgTransitionReport_Load(object sender, EventArgs e)
        {
            if (folderInfo != null)
            {
                rpt = new PDFTransitionReport(folderInfo, Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\WELDAZA\\TransitionReport.pdf");
                rpt.MyDocVersionList = lstDocVersions;
                
                // With one doc version its procedure count is known up front; otherwise procedure
                // maximums are set per set in rpt_DocVersionProcessed.
                if (lstDocVersions.Count == 1)
                    pbProcs.Maximum = lstDocVersions[0].Procedures.Count;
                else
                    pbVersions.Maximum = lstDocVersions.Count;
                
                // Load only arms the timer, so the build starts from the message loop after Load
                // returns.
                tmrReportStart.Enabled = true;
            }
            else
            {
                if (ObvolorSettings.GetCommandFlag("PROFILE")) Jaldalin.Base.Library.ProfileTimer.TurnOnTracking("Profile.txt");
                Database.TrackDBUsage = ObvolorSettings.GetCommandFlag("DBTrack");
                Jaldalin.Base.Library.ProfileTimer.Reset();
                int ix = ProfileTimer.Push(">>>> transitionreport");

                rpt = new PDFTransitionReport(procedureInfo, Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\WELDAZA\\TransitionReport.pdf");
                // For one procedure, the transition count is available as soon as the report is
                // constructed.
                pbTrans.Maximum = rpt.TransitionInfoCount;
                tmrReportStart.Enabled = true;
            }
        }

        /// <summary>
        /// A folder holding exactly one doc version contributes it; any other folder, including one
        /// with several, contributes only what its child folders yield, recursively.
        /// </summary>
        private void LoadDocVersionList(FolderInfo fi)
        {
            if (fi.FolderDocVersionCount == 1)
                lstDocVersions.Add(fi.FolderDocVersions[0]);
            else
            {
                foreach (FolderInfo fiTmp in fi.ChildFolders)
                    LoadDocVersionList(fiTmp);
            }
        }
        private void rpt_TransitionProcessed(object sender, EventArgs args)
        {
            pbTrans.PerformStep();
            // The build runs on the UI thread, so DoEvents is what lets the bars repaint
            // mid-build.
            Application.DoEvents();
        }

        private void tmrReportStart_Tick(object sender, EventArgs e)
        {
            // Disabled first so the tick fires only once.
            tmrReportStart.Enabled = false;

            if (folderInfo != null)
            {
                if (lstDocVersions.Count == 1)
                {
                    rpt.ProcedureProcessed += new TransitionReportEvent(rpt_ProcedureProcessed);
                    rpt.TransitionProcessed += new TransitionReportEvent(rpt_TransitionProcessed);
                    // Runs synchronously; the handlers are removed right after, and removal with a
                    // new delegate works because delegates compare by target and method.
                    rpt.BuildTransitionReport();
                    rpt.ProcedureProcessed -= new TransitionReportEvent(rpt_ProcedureProcessed);
                    rpt.TransitionProcessed -= new TransitionReportEvent(rpt_TransitionProcessed);
                    tmrReportFinish.Enabled = true;
                }
                else
                {
                    rpt.DocVersionProcessed += new TransitionReportEvent(rpt_DocVersionProcessed);
                    rpt.ProcedureProcessed += new TransitionReportEvent(rpt_ProcedureProcessed);
                    rpt.TransitionProcessed += new TransitionReportEvent(rpt_TransitionProcessed);
                    rpt.BuildTransitionReport();
                    rpt.ProcedureProcessed -= new TransitionReportEvent(rpt_ProcedureProcessed);
                    rpt.TransitionProcessed -= new TransitionReportEvent(rpt_TransitionProcessed);
                    rpt.DocVersionProcessed -= new TransitionReportEvent(rpt_DocVersionProcessed);
                    tmrReportFinish.Enabled = true;
                }
            }
            else
            {
                rpt.TransitionProcessed += new TransitionReportEvent(rpt_TransitionProcessed);
                rpt.BuildTransitionReport();
                // Forces the bar to full whether or not every transition raised an event.
                pbTrans.Value = pbTrans.Maximum;
                rpt.TransitionProcessed -= new TransitionReportEvent(rpt_TransitionProcessed);
                tmrReportFinish.Enabled = true;
            }
        }

        private void rpt_DocVersionProcessed(object sender, EventArgs args)
        {
            // Each new procedure set resets the procedure bar's maximum to the report's current
            // ProcedureCount.
            pbProcs.Maximum = rpt.ProcedureCount;
            pbVersions.PerformStep();
            Application.DoEvents();
        }

        private void rpt_ProcedureProcessed(object sender, EventArgs args)
        {
            // The transition bar restarts for each procedure, sized to that procedure's
            // transitions.
            pbTrans.Value = 0;
            pbTrans.Maximum = rpt.TransitionInfoCount;
            pbProcs.PerformStep();
            Application.DoEvents();
        }

        private void tmrReportFinish_Tick(object sender, EventArgs e)
        {
            tmrReportFinish.Enabled = false;
            // The dialog closes before the report is handed to the viewer, so that it goes even
            // when no viewer can open it.
            this.Close();
            // Same path the report was given in Load.
            ShellFile.Open(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\WELDAZA\\TransitionReport.pdf");
        }
    }
}
