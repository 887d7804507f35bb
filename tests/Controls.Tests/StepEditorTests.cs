using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
    [Collection("Main database")]
    public class StepEditorTests
    {
        [Fact]
        public void OpenedProcedureShowsItsStepsAndSavesAnEditedOneWhenLeft()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editor 1"), null, "OP-31", "Open the valve", "Start the pump");
            ItemInfo first = proc.Sections[0].Steps[0];
            ItemInfo second = proc.Sections[0].Steps[1];
            using (Form form = new Form())
            {
                DisplayTabControl tc = new DisplayTabControl();
                tc.Dock = DockStyle.Fill;
                form.Controls.Add(tc);
                form.Show();
                DisplayTabItem tab = tc.OpenItem(first);
                Assert.Same(tab, tc.SelectedDisplayTabItem);
                Assert.Same(tab, tc.OpenItem(second));
                StepPanel panel = tab.MyStepTabPanel.MyStepPanel;
                Assert.Equal(4, panel._LookupEditItems.Count);
                Assert.Same(panel._LookupEditItems[second.ItemID], panel.SelectedEditItem);

                panel.SelectedEditItem = panel._LookupEditItems[first.ItemID];
                StepRTB rtb = panel.SelectedEditItem.MyStepRTB;
                Assert.Equal("Open the valve", rtb.Text.TrimEnd());
                rtb.Select(rtb.Text.IndexOf("valve") + 5, 0);
                rtb.SelectedText = " slowly";
                panel.SelectedEditItem = panel._LookupEditItems[second.ItemID];
            }
            Assert.Equal("Open the valve slowly", ContentInfo.Get(first.MyContent.ContentID).Text);
        }

        [Fact]
        public void EditedStepKeepsItsLinks()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Editor 3"), null, "OP-33", "Close the valve", "Stop the pump");
            ItemInfo step = proc.Sections[0].Steps[0];
            Make.SaveWithLinks(step, proc.Sections[0].Steps[1], 1, RODb.MakeRODb("Editor RO", "/tmp/ro33", "", ""), "003300000001");
            using (Form form = new Form())
            {
                DisplayTabControl tc = new DisplayTabControl();
                form.Controls.Add(tc);
                form.Show();
                StepPanel panel = tc.OpenItem(step).MyStepTabPanel.MyStepPanel;
                StepRTB rtb = panel.SelectedEditItem.MyStepRTB;
                Assert.StartsWith("Close the valve to 100 psig per ", rtb.Text);
                rtb.Select(0, 0);
                rtb.SelectedText = "Slowly ";
                panel.SelectedEditItem = panel._LookupEditItems[proc.Sections[0].Steps[1].ItemID];
            }
            string text = ContentInfo.Get(step.MyContent.ContentID).Text;
            Assert.StartsWith(@"Slowly Close the valve to \v <START]\v0 100 psig\v #Link:ReferencedObject:", text);
            Assert.Contains(@"per \v <START]\v0 Step 2\v #Link:Transition:1 ", text);
        }

        private static T Find<T>(Control parent, string name = null) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = (name == null || c.Name == name ? c as T : null) ?? Find<T>(c, name);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void LibraryDocumentOpensInATabOfItsOwn()
        {
            Document doc = Document.MakeDocument("Valve lineup sheet", System.Text.Encoding.ASCII.GetBytes("Line up valve V-1\r\nLine up valve V-2\r\n"), "", "", ".DOC");
            using (Form form = new Form())
            {
                DisplayTabControl tc = new DisplayTabControl();
                form.Controls.Add(tc);
                form.Show();
                DisplayTabItem tab = tc.OpenDSOTabPage(DocumentInfo.Get(doc.DocID));
                Assert.Same(tab, tc.SelectedDisplayTabItem);
                Assert.Equal("Valve lineup sheet", tab.Text);
                Assert.Same(tab, tc.OpenDSOTabPage(DocumentInfo.Get(doc.DocID)));
                RichTextBox shown = Find<RichTextBox>(tab.MyDSOTabPanel);
                Assert.Contains("Line up valve V-2", shown.Text);
                // Edited there and saved with its Save: no error is shown.
                shown.Text = "Line up valve V-3";
                int shownBoxes = 0;
                Timer t = new Timer(); t.Interval = 300; t.Tick += delegate { foreach (Form f in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms))) if (f != form) { f.Close(); shownBoxes++; } }; t.Start();
                (Find<ToolStrip>(tab.MyDSOTabPanel).Items[0]).PerformClick();
                t.Stop();
                Assert.Equal(0, shownBoxes);
            }
        }

        [Fact]
        public void SearchFindsTheStepsThatHoldTheText()
        {
            DocVersionInfo set = Make.ProcedureSet("Search 1");
            ProcedureInfo proc = Make.Procedure(set, null, "OP-35", "Vent the drum", "Check the drum pressure", "Close the vent");
            using (Form form = new Form())
            {
                DisplaySearch search = new DisplaySearch();
                form.Controls.Add(search);
                form.Show();
                search.Mydocversion = set;
                DisplaySearchEventArgs done = null;
                search.SearchComplete += delegate(object sender, DisplaySearchEventArgs args) { done = args; };
                Find<ComboBox>(search, "cbxTextSearchText").Text = "drum";
                Find<Button>(search, "btnSearch").PerformClick();
                Assert.NotNull(done);
                Assert.Equal(new[] { proc.Sections[0].Steps[0].ItemID, proc.Sections[0].Steps[1].ItemID },
                    System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<ItemInfo>(search.SearchResults), i => i.ItemID)));
            }
        }

        [Fact]
        public void SearchFindsTheTextInASetMadeAfterTheListOfSetsWasFilled()
        {
            DocVersionInfo first = Make.ProcedureSet("Search 3");
            using (Form form = new Form())
            {
                DisplaySearch search = new DisplaySearch();
                search.Dock = DockStyle.Fill;
                form.Size = new System.Drawing.Size(400, 800);
                form.Controls.Add(search);
                form.Show();
                search.Mydocversion = first;
                DocVersionInfo later = Make.ProcedureSet("Search 4");
                ProcedureInfo proc = Make.Procedure(later, null, "OP-37", "Purge the header");
                search.Mydocversion = later;
                Find<ComboBox>(search, "cbxTextSearchText").Text = "header";
                Find<Button>(search, "btnSearch").PerformClick();
                Assert.Equal(new[] { proc.Sections[0].Steps[0].ItemID },
                    System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<ItemInfo>(search.SearchResults), i => i.ItemID)));
            }
        }

        [Fact]
        public void AnnotationSearchFindsTheTextOfTheChosenType()
        {
            DocVersionInfo set = Make.ProcedureSet("Search 2");
            ProcedureInfo proc = Make.Procedure(set, null, "OP-36", "Fill the tank", "Drain the tank");
            using (Item item = Item.Get(proc.Sections[0].Steps[1].ItemID))
                Annotation.MakeAnnotation(item, AnnotationType.Get(1), null, "Verify the drain valve", null).Dispose();
            using (Form form = new Form())
            {
                DisplaySearch search = new DisplaySearch();
                search.Dock = DockStyle.Fill;
                form.Size = new System.Drawing.Size(400, 800);
                form.Controls.Add(search);
                form.Show();
                search.Mydocversion = set;
                search.SetupAnnotationSearch(null, null);
                DevComponents.DotNetBar.TabControl tabs = Find<DevComponents.DotNetBar.TabControl>(search, "tabSearchTypes");
                tabs.SelectedTab = tabs.Tabs[1];
                Find<ComboBox>(search, "cbxAnnoTypes").SelectedIndex = 1;
                Assert.True(Find<Control>(search, "gpSrchAnnoText").Enabled);
                Find<ComboBox>(search, "cbxTextSearchAnnotation").Text = "drain v?lve";
                Find<Button>(search, "btnSearch").PerformClick();
                Assert.Equal(new[] { proc.Sections[0].Steps[1].ItemID },
                    System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<ItemInfo>(search.SearchResults), i => i.ItemID)));
            }
        }

        [Fact]
        public void TreeMakesANewFolderBelowTheSelectedOne()
        {
            using (Form form = new Form())
            {
                obvolorTreeView tv = new obvolorTreeView();
                form.Controls.Add(tv);
                form.Show();
                TreeNode made = null;
                tv.NodeNew += delegate(object sender, obvolorTreeEventArgs args) { made = args.Node; };
                tv.Nodes.Add(VETreeNode.GetFolder(1));
                tv.SelectedNode = tv.Nodes[0];
                tv.tv_NodeNew(obvolorTreeView.MenuSelections.NewFolder);
                FolderInfo folder = (FolderInfo)((VETreeNode)made).VEObject;
                Assert.Same(made, tv.SelectedNode);
                Assert.Same(tv.Nodes[0], made.Parent);
                Assert.Equal(1, FolderInfo.Get(folder.FolderID).MyParent.FolderID);
            }
        }
    }
}
