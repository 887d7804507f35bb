using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Base.Library;
using Jaldalin.Print.Library.Tests;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    [Collection("Main database")]
    public class PrintTests
    {
        [Fact]
        public void PrintDialogMakesTheProcedurePdf()
        {
            // The release mode is read from the entry assembly, which the test runner's domain lacks: the program's is given.
            typeof(ObvolorSettings).GetField("_ReleaseMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                ((AssemblyConfigurationAttribute)typeof(DlgPrintProcedure).Assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false)[0]).Configuration.ToUpper());
            DocVersionInfo set = Make.ProcedureSet("Print 1");
            ProcedureInfo proc = Make.Procedure(set, null, "PR-1", "Open the feed valve");
            // The message boxes (the change bar question among them) are answered, as a user would,
            // by the timer that their modal loop runs; closed unanswered, the change bar question is a "No".
            // The status form is closed once it offers to open the PDF.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f is frmPDFStatusForm ? f.Controls.Find("btnOpenPDF", true)[0].Visible : !(f is DlgPrintProcedure)) f.Close();
            };
            answer.Start();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (DlgPrintProcedure dlg = new DlgPrintProcedure(proc))
            {
                // As the tree's Print hands it on.
                dlg.MySessionInfo = SessionInfo.BeginSession("test", Process.GetCurrentProcess().Id);
                dlg.SelectedSlave = 0;
                dlg.Show();
                Application.DoEvents();
                dlg.PDFPath = dir;
                dlg.OpenAfterCreate = false;
                ((Button)dlg.Controls.Find("btnCreatePDF", true)[0]).PerformClick();
            }
            answer.Stop();
            string[] pdfs = Directory.GetFiles(dir, "*.pdf");
            Assert.Single(pdfs);
            File.Open(pdfs[0], FileMode.Open, FileAccess.Write).Close(); // closed, so it can be printed again
            string text = PdfRead.Text(File.ReadAllBytes(pdfs[0]), 1);
            Directory.Delete(dir, true);
            Assert.Contains("Open the feed valve", text);
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }
    }
}
