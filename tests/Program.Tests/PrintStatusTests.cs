using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Base.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>The print flow after the dialog: where the PDF goes, and the status window.</summary>
    [Collection("Main database")]
    public class PrintStatusTests
    {
        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        [Fact]
        public void RibbonsCreatePdf_WritesThePdfInTheFolderTypedInTheDialog_WhichOpenFolderOpens()
        {
            // The release mode is read from the entry assembly, which the test runner's domain lacks: the program's is given.
            typeof(ObvolorSettings).GetField("_ReleaseMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                ((AssemblyConfigurationAttribute)typeof(DlgPrintProcedure).Assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false)[0]).Configuration.ToUpper());
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Ribbon print"), null, "RP-1", "Open the feed valve");
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A stand-in xdg-open, first on the path, notes what Open Folder hands it.
            string bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), noted = Path.Combine(bin, "noted");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + noted + ".tmp; mv " + noted + ".tmp " + noted + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            bool typed = false;
            // As a user: the folder is typed in the dialog and Create PDF pressed; message boxes are
            // closed unanswered, the status window once it offers to open the PDF.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(GetOpenForms()))
                    if (f is DlgPrintProcedure)
                    {
                        if (typed || !f.Visible) continue;
                        typed = true;
                        ((DlgPrintProcedure)f).PDFPath = dir;
                        ((DlgPrintProcedure)f).OpenAfterCreate = false;
                        // Pressed after this tick, which (running) would not tick again meanwhile.
                        f.BeginInvoke((MethodInvoker)((Button)f.Controls.Find("btnCreatePDF", true)[0]).PerformClick);
                    }
                    else if (f is frmPDFStatusForm)
                    {
                        if (f.Controls.Find("btnOpenPDF", true)[0].Visible) ((Button)f.Controls.Find("btnOpenFolder", true)[0]).PerformClick();
                    }
                    else if (!(f is frmWELDAZA)) f.Close();
            };
            answer.Start();
            try
            {
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    main.OpenItem(proc.Sections[0].Steps[0]);
                    Application.DoEvents();
                    main.SelectedStepTabPanel.MyStepTabRibbon.btnPdfCreate.PerformClick();
                    main.Close();
                }
            }
            finally { answer.Stop(); Environment.SetEnvironmentVariable("PATH", path); }
            string[] pdfs = Directory.GetFiles(dir, "*.pdf");
            for (int i = 0; i < 50 && !File.Exists(noted); i++) System.Threading.Thread.Sleep(100);
            string opened = File.Exists(noted) ? File.ReadAllText(noted).Trim() : null;
            Directory.Delete(dir, true);
            Directory.Delete(bin, true);
            Assert.Single(pdfs);
            Assert.Equal(dir, opened);
        }
    }
}
