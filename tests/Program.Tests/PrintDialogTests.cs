using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using iTextSharp.text.pdf;
using Jaldalin.Base.Library;
using Jaldalin.Print.Library.Tests;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The print dialog's choices, made as a user makes them, reach the PDF.
    /// </summary>
    [Collection("Main database")]
    public class PrintDialogTests
    {
        /// <summary>
        /// Opens the dialog, lets choose run on it, presses Create PDF and returns
        /// the PDFs written. Message boxes are closed unanswered (the change bar question is a "No"),
        /// the status form once it offers to open the PDF.
        /// </summary>
        private static string[] Print(Func<DlgPrintProcedure> open, Action<DlgPrintProcedure> choose)
        {
            // The release mode is read from the entry assembly, which the test runner's domain lacks: the program's is given.
            typeof(ObvolorSettings).GetField("_ReleaseMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                ((AssemblyConfigurationAttribute)typeof(DlgPrintProcedure).Assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false)[0]).Configuration.ToUpper());
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms) open.Add(f);
                foreach (Form f in open)
                    if (f is frmPDFStatusForm ? f.Controls.Find("btnOpenPDF", true)[0].Visible : !(f is DlgPrintProcedure)) f.Close();
            };
            answer.Start();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (DlgPrintProcedure dlg = open())
            {
                dlg.MySessionInfo = SessionInfo.BeginSession("test", Process.GetCurrentProcess().Id);
                // As the tree hands it on for a procedure set of no units.
                dlg.SelectedSlave = -1;
                dlg.Show();
                Application.DoEvents();
                dlg.PDFPath = dir;
                dlg.OpenAfterCreate = false;
                choose(dlg);
                ((Button)dlg.Controls.Find("btnCreatePDF", true)[0]).PerformClick();
            }
            answer.Stop();
            return Directory.GetFiles(dir, "*.pdf");
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void WatermarkAndChangeBarsChosenOnTheSettingsTab_ReachThePdf()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Print options"), null, "PO-1", "Open the feed valve");
            string[] pdfs = Print(delegate { return new DlgPrintProcedure(proc); }, delegate (DlgPrintProcedure dlg)
            {
                // The Settings tab is not the one shown: its buttons are clicked from code.
                Find<ButtonX>(dlg, "btnChgBarOn").PerformClick();
                Find<ButtonX>(dlg, "btnWaterMarkOn").PerformClick();
                Find<ComboBox>(dlg, "cbxWaterMark").SelectedValue = PrintWatermark.Draft;
            });
            string content = System.Text.Encoding.ASCII.GetString(new PdfReader(pdfs[0]).GetPageContent(1));
            // The watermark's picture, and a change bar: an upright line beside the changed step, as long as its line of text.
            Assert.Contains(" Do", content);
            Match bar = new Regex(@"(\d+) (\d+) m\n\1 (\d+) l\nS").Match(content);
            Assert.True(bar.Success);
            Assert.True(int.Parse(bar.Groups[2].Value) - int.Parse(bar.Groups[3].Value) >= 12);
        }
    

        [Fact]
        public void PrintAllProcedures_WritesEachProceduresPdf()
        {
            DocVersionInfo set = Make.ProcedureSet("Print all");
            ProcedureInfo first = Make.Procedure(set, null, "PA-1", "Open the feed valve");
            Assert.Equal(1, set.Procedures.Count);
            // Made after the set's procedures were read, as in a session that adds one and prints them all.
            Make.Procedure(set, first, "PA-2", "Close the drain valve");
            string[] pdfs = Print(delegate { return new DlgPrintProcedure(set); }, delegate { });
            Array.Sort(pdfs);
            Assert.Equal(2, pdfs.Length);
            Assert.Contains("Close the drain valve", PdfRead.Text(File.ReadAllBytes(pdfs[1]), 1));
        }
    }
}
