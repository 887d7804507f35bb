using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Base.Library;
using Jaldalin.Controls.Library;
using Jaldalin.Print.Library;
using Jaldalin.Print.Library.Tests;
using Library.Tests;
using ROEditor.Tests;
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
        public void ApproveSomeWithAProcedureOpenListsTheDraftShowsTheStageAndApprovesOnlyTheTickedOne()
        {
            DocVersionInfo set = Make.ProcedureSet("Approve some 1");
            ProcedureInfo p1 = Make.Procedure(set, null, "AS-1", "Open the drain");
            ProcedureInfo p2 = Make.Procedure(set, p1, "AS-1", "Close the drain"); // the same number, as new procedures have
            List<string> listed = new List<string>();
            string shown = null;
            // The select list: the second procedure ticked, OK, then approved; the Summary of Changes is declined.
            Dialogs.Start();
            Dialogs.Answer = DialogResult.No;
            Dialogs.OnDialog = delegate (Form f)
            {
                if (!(f is dlgApproveProcedure)) return; // the PDF status closes itself
                CheckedListBox procs = (CheckedListBox)f.Controls.Find("clbMore", true)[0];
                listed.AddRange(procs.Items.Cast<object>().Select(i => i.ToString()));
                procs.SetItemChecked(1, true);
                Click(f, "btnOkay");
                ComboBox stage = (ComboBox)f.Controls.Find("cmbRevisionStage2", true)[0];
                shown = stage.Text; // the stage the approval records when none is chosen
                stage.SelectedIndex = 1; // "Approved"
                Click(f, "btnApprove2");
            };
            try
            {
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    main.OpenItem(p1);
                    typeof(frmWELDAZA).GetMethod("tv_ApproveSomeProcedures", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(main, new object[] { main, new obvolorTreeEventArgs(new VETreeNode(set)) });
                    main.Close();
                }
            }
            finally { Dialogs.Stop(); }
            Assert.Equal(new[] { "AS-1", "AS-1 - Procedure AS-1 (item " + p2.ItemID + ")" }, listed);
            Assert.Equal("Review", shown);
            Assert.Null(RevisionInfo.GetCurrentByItemID(p1.ItemID));
            Assert.NotNull(RevisionInfo.GetCurrentByItemID(p2.ItemID));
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
            File.Open(Path.Combine(dir, "AllInconsistencies.pdf"), FileMode.Open, FileAccess.Write).Close(); // closed, so it can be made again
            Directory.Delete(dir, true);
            Assert.Contains("Approved Procedures Inconsistencies Report", text);
        }

        static void Click(Form dlg, string name)
        {
            ((Button)dlg.Controls.Find(name, true)[0]).PerformClick();
        }

        /// <summary>The file the user picked in the dialog's file box: its name shown, its archive opened.</summary>
        static void Pick(dlgExportImport dlg, string box, string file)
        {
            typeof(dlgExportImport).GetField("MyExpxZipFile", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(dlg, new Ionic.Zip.ZipFile(file, System.Text.Encoding.UTF8));
            dlg.Controls.Find(box, true)[0].Text = file;
        }

        /// <summary>The archive is imported into the folder, the messages it shows kept in Dialogs.Messages.</summary>
        static void ImportShowingDialogs(frmWELDAZA main, Folder target, string file)
        {
            Dialogs.Start();
            try
            {
                using (dlgExportImport dlg = new dlgExportImport("Import", FolderInfo.Get(target.FolderID), main))
                {
                    dlg.Show();
                    Pick(dlg, "txtImport", file);
                    Click(dlg, "btnDoImport");
                }
            }
            finally { Dialogs.Stop(); }
        }

        [Fact]
        public void ExportedFolderImportsIntoAnotherFolderWithItsStepsOnlyOnce()
        {
            DocVersionInfo set = Make.ProcedureSet("Export 1");
            ProcedureInfo proc = Make.Procedure(set, null, "EX-1", "Align the feed pump", "Start the feed pump");
            // The first step gets a transition to the second, as the step editor inserts it, and an annotation.
            ItemInfo first = proc.Sections[0].Steps[0];
            DisplayText dt = new DisplayText(first, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false);
            Assert.True(dt.Save(dt.OriginalText + @" per \v <START]\v0 Step ?\v #Link:Transition:1 <NewID> " + first.NextItem.ItemID + @"[END>\v0 "));
            ContentInfo.Get(first.ContentID).RefreshContentTransitions(); // as the library's step text test reads it back
            using (Item item = Item.Get(first.ItemID))
                Annotation.MakeAnnotation(item, AnnotationType.Get(1), "", "Check the pump", "").Dispose();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".expx");
            Folder target = Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "Import 1", "Import 1", "Import 1", null, null, "");
            Timer answer = Answer(typeof(frmWELDAZA));
            using (frmWELDAZA main = new frmWELDAZA())
            {
                using (dlgExportImport dlg = new dlgExportImport("Export", set.MyFolder, main))
                {
                    dlg.Show();
                    new Ionic.Zip.ZipFile(file, System.Text.Encoding.UTF8).Save();
                    Pick(dlg, "txtExport", file);
                    Click(dlg, "btnDoExport");
                }
                using (dlgExportImport dlg = new dlgExportImport("Import", FolderInfo.Get(target.FolderID), main))
                {
                    dlg.Show();
                    Pick(dlg, "txtImport", file);
                    Click(dlg, "btnDoImport");
                    answer.Stop();
                    ProcedureInfo copy = ProcedureInfo.GetItemAndChildren(dlg.MyNewFolder.FolderDocVersions[0].Procedures[0].ItemID);
                    Assert.Equal("EX-1", copy.DisplayNumber);
                    List<string> steps = new List<string>();
                    foreach (ItemInfo step in copy.Sections[0].Steps) steps.Add(step.DisplayText);
                    Assert.Equal("Start the feed pump", steps[1]);
                    ItemInfo copied = copy.Sections[0].Steps[0];
                    copied.MyContent.RefreshContentTransitions();
                    TransitionInfo tran = copied.MyContent.ContentTransitions[0];
                    Assert.Equal(copied.NextItem.ItemID, tran.ToID);
                    Assert.Contains("#Link:Transition:1 " + tran.TransitionID + " " + tran.ToID, copied.MyContent.Text);
                    Assert.Equal("Check the pump", copied.ItemAnnotations[0].SearchText);
                }
                // Imported again, the set is refused and the import is not reported finished.
                ImportShowingDialogs(main, target, file);
                File.Delete(file);
                Assert.Equal(new[] { "Duplicate Import Error: You can not import the same procedure set more than once" }, Dialogs.Messages);
            }
        }

        [Fact]
        public void FolderImportOfABrokenArchiveShowsTheFailureAndIsNotReportedFinished()
        {
            // A good folder entry, then a procedure entry cut off part way.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".expx");
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(file, System.Text.Encoding.UTF8))
            {
                zip.AddEntry("folder.xml", "<folder name=\"Broken 1\" title=\"Broken 1\" shortname=\"Broken 1\" dts=\"01/02/2026 00:00:00.000\" usrid=\"Admin\" />");
                zip.AddEntry("procedure0001.xml", "<procedure itemid=\"1\"><content number=\"BR-1\" te");
                zip.Save();
            }
            Folder target = Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "Import 2", "Import 2", "Import 2", null, null, "");
            using (frmWELDAZA main = new frmWELDAZA())
                ImportShowingDialogs(main, target, file);
            File.Delete(file);
            Assert.Single(Dialogs.Messages);
            Assert.DoesNotContain("Finished Importing", Dialogs.Messages[0]);
        }

        [Fact]
        public void FolderImportOfAFileThatIsNoArchiveIsShownAndNotTaken()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".expx");
            File.WriteAllText(file, "this is not a zip archive");
            Folder target = Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "Import 3", "Import 3", "Import 3", null, null, "");
            Dialogs.Start();
            // The file dialog: the file named, then opened.
            Dialogs.OnDialog = delegate (Form f)
            {
                new List<ComboBox>(Find<ComboBox>(f)).Find(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                new List<Button>(Find<Button>(f)).Find(b => b.Text.Contains("Open")).PerformClick();
            };
            string picked;
            try
            {
                using (frmWELDAZA main = new frmWELDAZA())
                using (dlgExportImport dlg = new dlgExportImport("Import", FolderInfo.Get(target.FolderID), main))
                {
                    dlg.Show();
                    Click(dlg, "btnImport");
                    picked = dlg.Controls.Find("txtImport", true)[0].Text;
                }
            }
            finally { Dialogs.Stop(); }
            File.Delete(file);
            Assert.Single(Dialogs.Messages);
            Assert.Equal("", picked);
        }

        [Fact]
        public void HistoryListsAStepsChangeAndItsReportsShowIt()
        {
            DocVersionInfo set = Make.ProcedureSet("History 1");
            ProcedureInfo proc = Make.Procedure(set, null, "HI-1", "Vent the header");
            ItemInfo step = proc.Sections[0].Steps[0];
            System.Threading.Thread.Sleep(1100); // the change comes after the procedure's own time
            DisplayText dt = new DisplayText(step, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false);
            Assert.True(dt.Save("Vent the steam header"));
            using (Form host = new Form())
            {
                // As the main window hands the step selected in its editor to its History tab.
                DisplayTabControl tc = new DisplayTabControl();
                DisplayHistory history = new DisplayHistory();
                history.Dock = DockStyle.Right;
                host.Controls.Add(tc);
                host.Controls.Add(history);
                host.Show();
                history.MyEditItem = tc.OpenItem(step).MyStepTabPanel.MyStepPanel.SelectedEditItem;
                ((TabControl)history.Controls.Find("tabControl1", true)[0]).SelectedIndex = 0; // "Change List"
                Application.DoEvents();
                ListBox changes = (ListBox)history.Controls.Find("lbChanges", true)[0];
                Assert.Contains(changes.Items.Cast<object>(), c => c.ToString().Contains("Changed"));
                TreeView audits = (TreeView)history.Controls.Find("tvAudits", true)[0];
                Assert.Equal("Content Changes", audits.Nodes[0].Text);
                List<string> texts = new List<string>();
                history.ChronologyPrintRequest += delegate (object sender, DisplayHistoryReportEventArgs args)
                {
                    string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                    try { new PDFChronologyReport(file, args.ProcedureInfo, args.AuditList, args.AnnotationList).BuildChronology(); }
                    catch (System.ComponentModel.Win32Exception) { } // no PDF viewer here
                    texts.Add(PdfRead.Text(File.ReadAllBytes(file), 1));
                    File.Open(file, FileMode.Open, FileAccess.Write).Close(); // closed, so it can be printed again
                };
                history.SummaryPrintRequest += delegate (object sender, DisplayHistoryReportEventArgs args)
                {
                    string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                    new PDFChronologyReport(file, args.ProcedureInfo, args.AuditList, args.AnnotationList).BuildSummary(false);
                    texts.Add(PdfRead.Text(File.ReadAllBytes(file), 1));
                };
                Click(host, "btnViewChronologyReport");
                Click(host, "btnViewSummaryReport");
                Assert.Equal(2, texts.Count);
                Assert.All(texts, t => Assert.Contains("Vent the steam header", t));
            }
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode tn in nodes)
            {
                yield return tn;
                foreach (TreeNode child in Nodes(tn.Nodes)) yield return child;
            }
        }

        [Fact]
        public void ROUsageReportListsTheStepsUsingEachChosenRO()
        {
            using (ROEditor.Tests.RODatabase ro = new ROEditor.Tests.RODatabase())
            {
                using (ROEditor.Form1 f = ROEditor.Tests.Editor.Open(ro))
                {
                    TreeNode g = ROEditor.Tests.Editor.DefinedGroup(f, "Setpoints");
                    ROEditor.Tests.Editor.NewRO(f, g, "SP1", "100");
                    ROEditor.Tests.Editor.NewRO(f, g, "SP2", "200");
                    // An image RO: its value is four lines (file, class, height, width).
                    TreeNode d = ROEditor.Tests.Editor.NewGroup(f, "Drawings");
                    ROEditor.Tests.Editor.Select(f, d);
                    ROEditor.RODefFrm def = ROEditor.Tests.Dialogs.Keep(new ROEditor.RODefFrm((RODBInterface.ObvolorXmlElement)d.Tag, ROEditor.Tests.Editor.DB(f), "FieldsInUse", "Drawings", -1));
                    ROEditor.Tests.Editor.NewField(def, "Drawing", "rbImage", null);
                    ROEditor.Tests.Editor.Use(def, "Drawing");
                    ROEditor.Tests.Priv.Get<TextBox>(def, "tbRetVal").Text = "<Drawing>";
                    ROEditor.Tests.Priv.Get<TextBox>(def, "tbMenuVal").Text = "<Name>";
                    ROEditor.Tests.Priv.Click(def, "btnOK_Click");
                    ROEditor.Tests.Editor.Select(f, d);
                    ROEditor.Tests.Priv.Click(f, "menuNewRefObj_Click");
                    ROEditor.Tests.Editor.Type(f, "Name", "DR1");
                    ROEditor.Tests.Editor.Type(f, "Image_Filename", "pump.png");
                    ROEditor.Tests.Editor.Type(f, "Image_Height", "10");
                    ROEditor.Tests.Editor.Type(f, "Image_Width", "20");
                    ROEditor.Tests.Editor.Toolbar(f, "Save");
                    ROEditor.Tests.Priv.Click(f, "menuToolsROFST_Click");
                }
                DocVersionInfo set = Make.ProcedureSet("RO usage 1");
                RODb roDb = RODb.MakeRODb("Usage RO", ro.Dir, "cstring", null);
                roDb.Save().Dispose();
                DocVersion dv = DocVersion.Get(set.VersionID);
                ROFstInfo fst = ROFstInfo.AddRoFst(RODbInfo.Get(roDb.RODbID), dv, null);
                dv.Save().Dispose();
                set.RefreshDocVersionAssociations(); // as the tree does after the draft's properties
                ROFSTLookup lookup = fst.GetROFSTLookup(set);
                ProcedureInfo proc = Make.Procedure(set, null, "RU-1", "Raise pressure", "Hold");
                Make.SaveWithLinks(proc.Sections[0].Steps[0], proc.Sections[0].Steps[1], 1, roDb, lookup.GetROIDByAccPagID("<SP-SP1>", null, null));
                using (Form host = new Form())
                {
                    // As the main window gives the panel the draft and its RO lookup.
                    DisplayReports reports = new DisplayReports();
                    host.Controls.Add(reports);
                    host.Show();
                    reports.Mydocversion = set;
                    reports.MyROFSTLookup = lookup;
                    TreeView ros = new List<TreeView>(Find<TreeView>(reports))[0];
                    // The RO panel's tree and this one show each RO on one line: the image by its file.
                    DisplayRO panel = new DisplayRO();
                    host.Controls.Add(panel);
                    panel.MyROFSTLookup = lookup;
                    TreeView roTree = new List<TreeView>(Find<TreeView>(panel))[0];
                    roTree.ExpandAll();
                    Assert.Contains(Nodes(roTree.Nodes), tn => tn.Text == "DR1 = pump.png");
                    Assert.Contains(Nodes(ros.Nodes), tn => tn.Text == "DR1 (pump.png)");
                    foreach (TreeNode tn in Nodes(ros.Nodes)) tn.Checked = tn.Text.StartsWith("SP");
                    new List<ListBox>(Find<ListBox>(reports))[0].SelectedItem = "RO Usage Report";
                    string text = null;
                    reports.PrintRequest += delegate (object sender, DisplayReportsEventArgs args)
                    {
                        PDFReport report = new PDFReport(args.ReportTitle, args.ROUsages, Path.Combine(ro.Dir, "ROUsageReport.pdf"));
                        report.BuildROUsageReport();
                        text = PdfRead.Text(File.ReadAllBytes(report.FileName), 1);
                    };
                    new List<Button>(Find<Button>(reports))[0].PerformClick();
                    Assert.Matches(@"SP1[^\n]*\n\s*RU-1[^\n]*Raise pressure to 100 psig", text);
                    Assert.Matches(@"SP2[^\n]*\n\s*\(not used\)", text);
                }
            }
        }

        static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in Find<T>(c)) yield return t;
            }
        }

        [Fact]
        public void TransitionReportOfAProcedureIsWrittenAndItsDialogCloses()
        {
            DocVersionInfo set = Make.ProcedureSet("Transition report 1");
            ProcedureInfo proc = Make.Procedure(set, null, "TR-1", "Trip the turbine", "Check the trip");
            ItemInfo first = proc.Sections[0].Steps[0];
            DisplayText dt = new DisplayText(first, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false);
            Assert.True(dt.Save(dt.OriginalText + @" per \v <START]\v0 Step ?\v #Link:Transition:1 <NewID> " + first.NextItem.ItemID + @"[END>\v0 "));
            string pdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WELDAZA", "TransitionReport.pdf");
            File.Delete(pdf);
            // As the tree's "Print Transition Report" shows it for a procedure.
            dlgTransitionReport dlg = new dlgTransitionReport(ProcedureInfo.Get(proc.ItemID));
            dlg.Show();
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!dlg.IsDisposed && DateTime.Now < end)
            {
                try { Application.DoEvents(); }
                catch (System.ComponentModel.Win32Exception) { } // no PDF viewer to open it on this machine
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(dlg.IsDisposed);
            Assert.Contains("TR-1 1.2", PdfRead.Text(File.ReadAllBytes(pdf), 1)); // the transition to the second step
            File.Open(pdf, FileMode.Open, FileAccess.Write).Close(); // closed, so it can be printed again
        }

        [Fact]
        public void LibraryDocumentReportListsTheSectionsUsingEachDocument()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Lib doc 1"), null, "LD-1", "Lock out the pump");
            string title = "Lockout " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (Document doc = Document.MakeDocument(title, System.Text.Encoding.ASCII.GetBytes("Lockout practice"), "Lockout practice", "", ".doc"))
            using (Content section = Content.Get(proc.Sections[0].ContentID))
                Entry.MakeEntry(section, doc, DateTime.Now, "test").Dispose();
            using (Form host = new Form())
            {
                DisplayLibDocs libDocs = new DisplayLibDocs();
                host.Controls.Add(libDocs);
                host.Show();
                libDocs.LibDocListFillIn(null);
                string text = null;
                // As the main window writes the report the panel asks for.
                libDocs.PrintRequest += delegate (object sender, DisplayLibDocEventArgs args)
                {
                    PDFReport report = new PDFReport(args.ReportTitle, args.LibDocList, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf"));
                    report.BuildLibDocReport();
                    text = PdfRead.Text(File.ReadAllBytes(report.FileName), 1);
                };
                Click(host, "btnPrint");
                Assert.Matches(title + @"\s*\n\s*LD-1", text);
            }
        }
    }
}
