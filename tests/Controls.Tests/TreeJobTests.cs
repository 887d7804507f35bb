using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
    /// <summary>The tree's right-click jobs, run through its menu as the main window joins it.</summary>
    [Collection("Main database")]
    public class TreeJobTests
    {
        // The tree in a form away from the pointer, so that the menu acts on the selected node.
        private static obvolorTreeView Tree(Form form, IVEDrillDownReadOnly top)
        {
            obvolorTreeView tv = new obvolorTreeView();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new System.Drawing.Point(0, 0);
            form.Size = new System.Drawing.Size(200, 200);
            form.Controls.Add(tv);
            form.Show();
            tv.Nodes.Add(new VETreeNode(top));
            tv.SelectedNode = tv.Nodes[0];
            return tv;
        }
        private static VETreeNode Node(TreeNodeCollection nodes, int itemID)
        {
            foreach (TreeNode n in nodes)
            {
                VETreeNode tn = n as VETreeNode;
                if (tn.VEObject is ItemInfo && (tn.VEObject as ItemInfo).ItemID == itemID) return tn;
                if (tn.ChildrenLoaded && Node(n.Nodes, itemID) != null) return Node(n.Nodes, itemID);
            }
            return null;
        }
        private static void Select(obvolorTreeView tv, int itemID)
        {
            (tv.Nodes[0] as VETreeNode).LoadChildren(false);
            foreach (TreeNode n in tv.Nodes[0].Nodes) (n as VETreeNode).LoadChildren(false);
            tv.SelectedNode = Node(tv.Nodes, itemID);
        }
        // Opens the tree's menu and clicks the item at the path (a submenu's items after its name).
        private static void Click(obvolorTreeView tv, params string[] path)
        {
            typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tv.ContextMenuStrip, new object[] { new CancelEventArgs() });
            ToolStripItemCollection items = tv.ContextMenuStrip.Items;
            ToolStripItem item = null;
            foreach (string text in path)
            {
                item = null;
                foreach (ToolStripItem i in items) if (i.Text.StartsWith(text)) item = i;
                Assert.True(item != null, text + " is not in the menu");
                if (item is ToolStripMenuItem) items = (item as ToolStripMenuItem).DropDownItems;
            }
            item.PerformClick();
        }
        // Answers Yes to the question the tree asks next.
        private static void AnswerYes()
        {
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    foreach (Control c in f.Controls)
                        if (c is Button && c.Text.Replace("&", "") == "Yes") { t.Stop(); (c as Button).PerformClick(); return; }
            };
            t.Start();
        }

        [Fact]
        public void NewProcedureIsAProcedureAndTakesTheNumberAndTitleGiven()
        {
            DocVersionInfo set = Make.ProcedureSet("Tree 1");
            using (Form form = new Form())
            {
                obvolorTreeView tv = Tree(form, set);
                Click(tv, "New Procedure");
                ProcedureInfo made = Assert.IsType<ProcedureInfo>((tv.SelectedNode as VETreeNode).VEObject);
                Click(tv, "New Section");
                Assert.IsType<SectionInfo>((tv.SelectedNode as VETreeNode).VEObject);
                // What the procedure's properties dialog does on OK.
                ProcedureConfig config = Procedure.Get(made.ItemID).ProcedureConfig;
                config.Number = "OP-40";
                config.Title = "Fill the tank";
                config.MyProcedure.Save();
                Assert.Equal("OP-40 Fill the tank", ProcedureInfo.Get(made.ItemID).ToString());
            }
        }

        [Fact]
        public void DeleteRemovesTheSectionDeletedThoughTheSelectionMoved()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Tree 2"), null, "OP-41", "Open the valve");
            using (Form form = new Form())
            {
                obvolorTreeView tv = Tree(form, proc.MyDocVersion);
                tv.DeleteItemInfo += delegate(object sender, obvolorTreeItemInfoEventArgs args)
                {
                    tv.SelectedNode = tv.Nodes[0]; // the main window's handlers move the selection
                    Item.DeleteItemAndChildren(args.MyItemInfo);
                    return true;
                };
                Select(tv, proc.ItemID);
                Click(tv, "New Section");
                SectionInfo second = (SectionInfo)(tv.SelectedNode as VETreeNode).VEObject;
                AnswerYes();
                Click(tv, "Delete");
                Assert.Null(Node(tv.Nodes, second.ItemID));
                Assert.NotNull(Node(tv.Nodes, proc.Sections[0].ItemID));
                Assert.Equal(1, tv.Nodes[0].Nodes.Count);
            }
        }

        [Fact]
        public void EmptyFolderIsDeleted()
        {
            Folder folder = Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "Tree 3", "Tree 3", "Tree 3", null, null, "");
            using (Form form = new Form())
            {
                obvolorTreeView tv = Tree(form, FolderInfo.Get(folder.FolderID));
                AnswerYes();
                Click(tv, "Delete");
                Assert.Equal(0, tv.Nodes.Count);
            }
            FolderInfo top = FolderInfo.Get(1);
            top.RefreshChildFolders();
            foreach (FolderInfo fi in top.ChildFolders) Assert.NotEqual(folder.FolderID, fi.FolderID);
        }

        [Fact]
        public void FolderNameOfASiblingMadeSinceIsRefused()
        {
            Folder folder = Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "Tree 4", "Tree 4", "Tree 4", null, null, "");
            FolderConfig config = new FolderConfig(Folder.Get(folder.FolderID));
            Assert.True(config.CheckUniqueName("Tree 4b"));
            Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "Tree 4b", "Tree 4b", "Tree 4b", null, null, "");
            Assert.False(config.CheckUniqueName("Tree 4b"));
        }

        [Fact]
        public void PastedProcedureIsANewItemWithTheCopysContent()
        {
            DocVersionInfo set = Make.ProcedureSet("Tree 5");
            ProcedureInfo first = Make.Procedure(set, null, "OP-51", "Start the pump");
            ProcedureInfo second = Make.Procedure(set, first, "OP-52", "Stop the pump");
            // The newest items are deleted, so that their IDs are free.
            ProcedureInfo gone = Make.Procedure(set, second, "OP-53", "Vent");
            int goneStep = gone.Sections[0].Steps[0].ItemID;
            Item.DeleteItemAndChildren(gone);
            using (Form form = new Form())
            {
                obvolorTreeView tv = Tree(form, set);
                tv.ClipboardStatus += delegate { return first; };
                ItemInfo pasted = null;
                tv.PasteItemInfo += delegate(object sender, obvolorTreeItemInfoPasteEventArgs args) { pasted = args.MyItemInfo; };
                Select(tv, first.ItemID);
                Click(tv, "Paste Procedure After");
                Assert.True(pasted.ItemID > goneStep);
                Assert.Equal("OP-51 Procedure OP-51", tv.Nodes[0].Nodes[1].Text);
                Assert.Same(tv.SelectedNode, tv.Nodes[0].Nodes[1]);
            }
            DocVersionInfo.ResetProcedures(set.VersionID);
            ItemInfoList procs = DocVersionInfo.Get(set.VersionID).Procedures;
            Assert.Equal(new[] { "OP-51", "OP-51", "OP-52" }, new[] { procs[0].MyContent.Number, procs[1].MyContent.Number, procs[2].MyContent.Number });
            Assert.Equal("Start the pump", ProcedureInfo.Get(procs[1].ItemID).Sections[0].Steps[0].MyContent.Text);
        }

        [Fact]
        public void InsertedProcedureAndApprovedVersionRaiseTheMainWindowsEvents()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Tree 6"), null, "OP-61", "Drain the line");
            byte[] pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 approved");
            Revision rev = Revision.MakeRevision(proc.ItemID, "2", DateTime.Today, "", "");
            WELDAZA.CSLA.Library.Version.MakeVersion(rev, Stage.New("Approved", "", 1, DateTime.Now, "test").Save(), pdf, null, DateTime.Now, "test");
            WELDAZA.CSLA.Library.Version.MakeVersion(rev, Stage.New("Review", "", 0, DateTime.Now, "test").Save(), pdf, pdf, DateTime.Now, "test");
            using (Form form = new Form())
            {
                obvolorTreeView tv = Tree(form, proc.MyDocVersion);
                TreeNode inserted = null;
                tv.NodeInsert += delegate(object sender, obvolorTreeEventArgs args) { inserted = args.Node; };
                obvolorTreeViewPdfArgs viewed = null;
                tv.ViewPDF += delegate(object sender, obvolorTreeViewPdfArgs args) { viewed = args; };
                Select(tv, proc.ItemID);
                Click(tv, "Versions", "Revision 2", "Approved", "View Procedure");
                Assert.Equal(pdf, viewed.MyBuffer);
                Assert.Equal("OP-61 Rev 2 Approved.pdf", viewed.MyFilename);
                // A review version's PDF bears its watermark from the approval; its summary is marked when shown.
                Click(tv, "Versions", "Revision 2", "Review", "View Procedure");
                Assert.Equal(string.Empty, viewed.MyWatermark);
                Click(tv, "Versions", "Revision 2", "Review", "View Summary of Changes");
                Assert.Equal("Review", viewed.MyWatermark);
                Click(tv, "Insert Procedure After");
                Assert.Same(tv.SelectedNode, inserted);
                Assert.IsType<ProcedureInfo>((inserted as VETreeNode).VEObject);
                Assert.Equal(1, inserted.Index);
            }
        }

        [Fact]
        public void ProcedureInsertedAfterTheLastIsInTheDraftsProcedures()
        {
            DocVersionInfo set = Make.ProcedureSet("Tree 7");
            ProcedureInfo first = Make.Procedure(set, null, "OP-71", "Fill the tank");
            ProcedureInfo last = Make.Procedure(set, first, "OP-72", "Drain the tank");
            using (Form form = new Form())
            {
                // The draft as the main window's tree has it: read with its folder's drafts.
                obvolorTreeView tv = Tree(form, FolderInfo.Get(set.FolderID));
                Select(tv, last.ItemID);
                DocVersionInfo draft = (tv.Nodes[0].Nodes[0] as VETreeNode).VEObject as DocVersionInfo;
                Assert.Equal(2, draft.Procedures.Count);
                Click(tv, "Insert Procedure After");
                Assert.Equal(3, draft.Procedures.Count); // as Approve All and Print All list them
            }
        }
    }
}
