using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Base.Library;
using Jaldalin.Print.Library;
using Jaldalin.Print.Library.Tests;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    [Collection("Main database")]
    public class ApprovalExportTests
    {
        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        /// <summary>Message boxes are closed unanswered (a "No"), as the print tests answer them; the given dialog stays.</summary>
        static Timer Answer(Type keep)
        {
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (!keep.IsInstanceOfType(f) && !(f is frmPDFStatusForm)) f.Close();
            };
            answer.Start();
            return answer;
        }

        [Fact]
        public void ApproveAllStoresAVersionWithPdfAndXmlForEveryProcedure()
        {
            typeof(ObvolorSettings).GetField("_ReleaseMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                ((AssemblyConfigurationAttribute)typeof(DlgPrintProcedure).Assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false)[0]).Configuration.ToUpper());
            DocVersionInfo set = Make.ProcedureSet("Approve 1");
            ProcedureInfo p1 = Make.Procedure(set, null, "AP-1", "Start the charging pump");
            ProcedureInfo p2 = Make.Procedure(set, p1, "AP-2", "Stop the charging pump");
            Timer answer = Answer(typeof(dlgApproveProcedure));
            using (dlgApproveProcedure dlg = new dlgApproveProcedure(DocVersionInfo.Get(set.VersionID), null))
            {
                dlg.MySessionInfo = SessionInfo.BeginSession("test", Process.GetCurrentProcess().Id);
                dlg.Show();
                Application.DoEvents();
                ((ComboBox)dlg.Controls.Find("cmbRevisionStage2", true)[0]).SelectedIndex = 1; // "Approved"
                Control notes = dlg.Controls.Find("txtRevisionNotes2", true)[0];
                notes.Focus();
                notes.Text = "Pump steps reworded";
                // As a user's click, which takes the focus from the notes first.
                Button approve = (Button)dlg.Controls.Find("btnApprove2", true)[0];
                approve.Focus();
                approve.PerformClick();
            }
            answer.Stop();
            foreach (ProcedureInfo pi in new ProcedureInfo[] { p1, p2 })
            {
                RevisionInfo ri = RevisionInfo.GetCurrentByItemID(pi.ItemID);
                Assert.NotNull(ri);
                Assert.Equal("Pump steps reworded", ri.Notes);
                VersionInfo vi = ri.LatestVersion;
                Assert.Contains("charging pump", PdfRead.Text(vi.PDF, 1));
                Assert.Contains(pi.ItemID.ToString(), vi.ApprovedXML);
            }
        }

        [Fact]
        public void InconsistenciesReportIsWrittenWhereItIsAsked()
        {
            DocVersionInfo set = Make.ProcedureSet("Approve 2");
            Make.Procedure(set, null, "IC-1", "Check the level");
            // As the tree's "Report All Procedures Inconsistencies" asks for it, in a folder whose name has capitals.
            string dir = Path.Combine(Path.GetTempPath(), "Reports" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            PDFConsistencyCheckReport report = new PDFConsistencyCheckReport(dir + @"\AllInconsistencies.pdf", ItemInfoList.GetAllInconsistencies(set.VersionID));
            Timer answer = Answer(typeof(frmWELDAZA)); // a message of a file that can't be made is closed
            try { report.BuildAllReport(set); }
            catch (System.ComponentModel.Win32Exception) { } // no PDF viewer to open it on this machine
            answer.Stop();
            string text = PdfRead.Text(File.ReadAllBytes(Path.Combine(dir, "AllInconsistencies.pdf")), 1);
            Directory.Delete(dir, true);
            Assert.Contains("Approved Procedures Inconsistencies Report", text);
        }
    }
}
