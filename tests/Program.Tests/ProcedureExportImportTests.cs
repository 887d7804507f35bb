using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Jaldalin.Controls.Library;
using Library.Tests;
using ROEditor.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    [Collection("Main database")]
    public class ProcedureExportImportTests
    {
        static DocVersionInfo Draft(string name, RODb roDb)
        {
            DocVersionInfo set = Make.ProcedureSet(name);
            DocVersion dv = DocVersion.Get(set.VersionID);
            ROFstInfo.AddRoFst(RODbInfo.Get(roDb.RODbID), dv, null);
            dv.Save().Dispose();
            set.RefreshDocVersionAssociations(); // as the tree does after the draft's properties
            return set;
        }

        static void Menu(obvolorTreeView tv, TreeNode node, string text)
        {
            tv.SelectedNode = node;
            tv.TopNode = node; // on screen, whatever the window's place
            Cursor.Position = tv.PointToScreen(new System.Drawing.Point(node.Bounds.X + 2, node.Bounds.Y + 2)); // the right click is on the node, which the menu selects
            typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tv.ContextMenuStrip, new object[] { new CancelEventArgs() });
            tv.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        [Fact]
        public void AProcedureExportedFromItsMenuImportsIntoAnotherDraftAndAgainAsksToOverwrite()
        {
            using (RODatabase ro = new RODatabase())
            {
                using (ROEditor.Form1 f = Editor.Open(ro))
                {
                    Editor.NewRO(f, Editor.DefinedGroup(f, "Setpoints"), "SP1", "100");
                    Priv.Click(f, "menuToolsROFST_Click");
                }
                // The importing draft's RO folder, added through its Properties' RO database dialog; the Properties then save the draft.
                DocVersionInfo to = Make.ProcedureSet("Procedure import 1");
                DocVersion dv = DocVersion.Get(to.VersionID);
                frmRODbProperties props = new frmRODbProperties(dv, null);
                props.Controls.Find("ppRTxtName", true)[0].Text = "Procedure import RO";
                props.Controls.Find("ppTxtPath", true)[0].Text = ro.Dir;
                Priv.Click(props, "ppBtnOk_Click");
                dv.Save();
                to.RefreshDocVersionAssociations();
                DocVersionInfo from = Draft("Procedure export 1", RODb.GetByFolderPath(ro.Dir));
                ProcedureInfo proc = Make.Procedure(from, null, "PX-1", "Align the feed pump", "Start the feed pump");
                ItemInfo first = proc.Sections[0].Steps[0];
                DisplayText dt = new DisplayText(first, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false);
                Assert.True(dt.Save(dt.OriginalText + @" per \v <START]\v0 Step ?\v #Link:Transition:1 <NewID> " + first.NextItem.ItemID + @"[END>\v0 "));
                // Sessions that other tests' windows left open would refuse the checkout, as other users' sessions do.
                SessionInfoList._SessionInfoList = null;
                foreach (SessionInfo s in SessionInfoList.Get()) s.EndSession();
                // The dialogs are worked as a user would: export to the file offered, import that file; message boxes get a Yes.
                string file = null;
                Dialogs.Answer = DialogResult.Yes;
                Dialogs.OnDialog = delegate (Form f)
                {
                    string mode = f.Text.StartsWith("Export") ? "Export" : "Import";
                    if (file == null) { ((Button)f.Controls.Find("btnExport", true)[0]).PerformClick(); file = f.Controls.Find("txtExport", true)[0].Text; }
                    else f.Controls.Find("txtImport", true)[0].Text = file;
                    ((Button)f.Controls.Find("btnDo" + mode, true)[0]).PerformClick();
                    f.Close();
                };
                using (frmWELDAZA main = new frmWELDAZA())
                {
                    main.Show();
                    Application.DoEvents();
                    obvolorTreeView tv = (obvolorTreeView)main.Controls.Find("tv", true)[0];
                    TreeNode procNode = new VETreeNode(proc), draftNode = new VETreeNode(to);
                    tv.Nodes.Add(procNode);
                    tv.Nodes.Add(draftNode);
                    Menu(tv, procNode, "Export Procedure");
                    Menu(tv, draftNode, "Import Procedure");
                    ItemInfo imported = (ItemInfo)((VETreeNode)tv.SelectedNode).VEObject;
                    Make.Procedure(to, imported, "PX-2"); // a procedure after it, which the set keeps
                    main.OpenItem(proc);
                    main.OpenItem(imported);
                    DocVersion.Get(to.VersionID); // the draft's Properties, opened again, keep a copy of it
                    Menu(tv, draftNode, "Import Procedure");
                    // The overwritten procedure's node and open tab go; the import's node shows after the set's other procedure, selected.
                    Assert.Equal(new[] { "PX-2", "PX-1" }, draftNode.Nodes.Cast<VETreeNode>().Select(n => ((ItemInfo)n.VEObject).DisplayNumber));
                    Assert.Same(tv.SelectedNode, draftNode.LastNode);
                    Assert.Null(((DisplayTabControl)main.Controls.Find("tc", true)[0]).GetProcedureTabPanel(imported));
                    // A procedure of a draft with no RO database, exported without RO attributes, imports too (into the exporting draft here).
                    TreeNode plainNode = new VETreeNode(Make.Procedure(Make.ProcedureSet("Procedure export 2"), null, "PX-3", "Vent the tank")), fromNode = new VETreeNode(from);
                    tv.Nodes.Insert(0, plainNode); // at the top, where the window shows them
                    tv.Nodes.Insert(1, fromNode);
                    file = null;
                    Menu(tv, plainNode, "Export Procedure");
                    Menu(tv, fromNode, "Import Procedure");
                    Assert.Equal("PX-3", ((ItemInfo)((VETreeNode)tv.SelectedNode).VEObject).DisplayNumber);
                    main.Close();
                }
                Assert.Contains(Dialogs.Messages, m => m.StartsWith("Overwrite Existing Procedure: The procedure you are importing (PX-1) already exists"));
                DocVersionInfo target = DocVersionInfo.Get(to.VersionID);
                target.ResetProcedures();
                ProcedureInfo copy = ProcedureInfo.GetItemAndChildren(target.Procedures.Cast<ProcedureInfo>().Last().ItemID);
                Assert.Equal("PX-1", copy.DisplayNumber);
                ItemInfo copied = copy.Sections[0].Steps[0];
                Assert.Equal("Start the feed pump", copied.NextItem.DisplayText);
                copied.MyContent.RefreshContentTransitions();
                TransitionInfo tran = copied.MyContent.ContentTransitions[0];
                Assert.Equal(copied.NextItem.ItemID, tran.ToID);
                Assert.Contains("#Link:Transition:1 " + tran.TransitionID + " " + tran.ToID, copied.MyContent.Text);
            }
        }

        [Fact]
        public void AnOverwriteWhoseDeleteIsRefusedIsNotReportedFinishedAndOffersTheBlockingTransition()
        {
            using (RODatabase ro = new RODatabase())
            {
                using (ROEditor.Form1 f = Editor.Open(ro))
                    Priv.Click(f, "menuToolsROFST_Click");
                RODb roDb = RODb.MakeRODb("Overwrite refused RO", ro.Dir, "cstring", null);
                DocVersionInfo set = Draft("Overwrite refused 1", roDb);
                ProcedureInfo proc = Make.Procedure(set, null, "OR-1", "Vent the tank");
                // A step of another set's procedure has a transition to its step.
                ItemInfo from = Make.Procedure(Make.ProcedureSet("Overwrite refused 2"), null, "OR-2", "Check the tank").Sections[0].Steps[0];
                DisplayText dt = new DisplayText(from, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false);
                Assert.True(dt.Save(dt.OriginalText + @" per \v <START]\v0 Step ?\v #Link:Transition:1 <NewID> " + proc.Sections[0].Steps[0].ItemID + @"[END>\v0 "));
                Dialogs.Start();
                Dialogs.Answer = DialogResult.Yes; // overwrite
                Dialogs.OnDialog = delegate (Form f) { f.DialogResult = DialogResult.Yes; }; // be placed on the problem transition
                // The server refuses the delete for that transition.
                Sql("CREATE TRIGGER RefuseDelete BEFORE UPDATE OF CurrentDeleteID ON DatabaseInfo WHEN NEW.CurrentDeleteID IS NOT NULL BEGIN SELECT RAISE(ABORT, 'OR-1 has External Transitions to Procedure'); END;");
                ItemInfo blocking;
                try
                {
                    using (frmWELDAZA main = new frmWELDAZA())
                    using (dlgExportImport dlg = new dlgExportImport("Export", ProcedureInfo.GetItemAndChildren(proc.ItemID), main))
                    using (dlgExportImport imp = new dlgExportImport("Import", set, main))
                    {
                        main.Show();
                        dlg.Show();
                        ((Button)dlg.Controls.Find("btnExport", true)[0]).PerformClick();
                        ((Button)dlg.Controls.Find("btnDoExport", true)[0]).PerformClick();
                        imp.Show();
                        imp.Controls.Find("txtImport", true)[0].Text = dlg.Controls.Find("txtExport", true)[0].Text;
                        ((Button)imp.Controls.Find("btnDoImport", true)[0]).PerformClick();
                        blocking = imp.ExternalTransitionItem;
                    }
                }
                finally { Sql("DROP TRIGGER RefuseDelete"); Dialogs.Stop(); }
                Assert.Equal(from.ItemID, blocking.ItemID);
                Assert.DoesNotContain(Dialogs.Messages, m => m.StartsWith("Import: Finished Importing"));
                DocVersionInfo.ResetProcedures(set.VersionID);
                Assert.Equal(new[] { proc.ItemID }, DocVersionInfo.Get(set.VersionID).Procedures.Select(p => p.ItemID));
            }
        }

        static void Sql(string text)
        {
            using (System.Data.SqlClient.SqlConnection cn = Database.WELDAZA_SqlConnection)
            using (System.Data.SqlClient.SqlCommand cm = cn.CreateCommand())
            {
                cm.CommandText = text;
                cm.ExecuteNonQuery();
            }
        }

        [Fact]
        public void AProcedureExportedWithItsAuditHistoryHoldsTheStepsEarlierText()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Audit export 1"), null, "AX-1", "Vent the tank");
            using (Content content = Content.Get(proc.Sections[0].Steps[0].ContentID))
            {
                content.Text = "Vent the drain tank";
                content.Save();
            }
            Dialogs.Start();
            string file;
            try
            {
                using (dlgExportImport dlg = new dlgExportImport("Export", ProcedureInfo.GetItemAndChildren(proc.ItemID), null))
                {
                    dlg.Show();
                    ((CheckBox)dlg.Controls.Find("cbxExportAudits", true)[0]).Checked = true;
                    ((Button)dlg.Controls.Find("btnExport", true)[0]).PerformClick();
                    file = dlg.Controls.Find("txtExport", true)[0].Text;
                    ((Button)dlg.Controls.Find("btnDoExport", true)[0]).PerformClick();
                }
            }
            finally { Dialogs.Stop(); }
            XmlDocument xd = new XmlDocument();
            xd.Load(file);
            Assert.Contains(xd.SelectNodes("//content/audits/audit/@text").Cast<XmlNode>(), a => a.Value == "Vent the tank");
        }
    }
}
