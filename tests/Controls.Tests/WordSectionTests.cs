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
    /// <summary>Word sections: typed and saved in their Word tab; a procedure inserted before another.</summary>
    [Collection("Main database")]
    public class WordSectionTests
    {
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void WordSectionTextIsSavedAndShownOnReopening()
        {
            DocVersionInfo set = Make.ProcedureSet("Word 1");
            ProcedureInfo proc = Make.Procedure(set, null, "W-1", "A step");
            // A section made a Word document, with its document and entry, as its properties dialog leaves it.
            int itemID;
            using (Section sect = Section.MakeSection(proc, proc.Sections[0], "2", "Work Sheet", 10001))
            {
                itemID = sect.ItemID;
                sect.MyContent.MyEntry.MyDocument = Document.MakeDocument(null, new byte[0], null, null, ".Doc");
                sect.MyContent.MyEntry.Save();
                ContentInfo.Refresh(sect.MyContent);
            }
            using (Form form = new Form())
            {
                DisplayTabControl tc = new DisplayTabControl();
                form.Controls.Add(tc);
                form.Show();
                DisplayTabItem tab = tc.OpenItem(SectionInfo.Get(itemID));
                Assert.NotNull(tab.MyDSOTabPanel);
                Find<RichTextBox>(tab.MyDSOTabPanel).Text = "Check the pump seals weekly.";
                Timer t = new Timer(); t.Interval = 500; t.Tick += delegate { foreach (Form f in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms))) if (f != form) f.Close(); }; t.Start();
                (Find<ToolStrip>(tab.MyDSOTabPanel).Items[0]).PerformClick();
                Assert.False(tab.MyDSOTabPanel.IsDirty);
                tc.CloseWordItem(SectionInfo.Get(itemID));
            }
            using (Form form = new Form())
            {
                DisplayTabControl tc = new DisplayTabControl();
                form.Controls.Add(tc);
                form.Show();
                DisplayTabItem tab = tc.OpenItem(SectionInfo.Get(itemID));
                Assert.Contains("Check the pump seals weekly.", Find<RichTextBox>(tab.MyDSOTabPanel).Text);
            }
        }

        [Fact]
        public void ProcedureInsertedBeforeAnotherComesFirst()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Word 2"), null, "OP-50", "Open the valve");
            using (Form form = new Form())
            {
                obvolorTreeView tv = new obvolorTreeView();
                form.Controls.Add(tv);
                form.Show();
                tv.Nodes.Add(new VETreeNode(proc.MyDocVersion));
                (tv.Nodes[0] as VETreeNode).LoadChildren(false);
                tv.SelectedNode = tv.Nodes[0].Nodes[0];
                bool inserted = false;
                tv.NodeInsert += delegate { inserted = true; };
                typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tv.ContextMenuStrip, new object[] { new CancelEventArgs() });
                foreach (ToolStripItem item in tv.ContextMenuStrip.Items)
                    if (item.Text == "Insert Procedure Before") item.PerformClick();
                ProcedureInfo made = Assert.IsType<ProcedureInfo>((tv.SelectedNode as VETreeNode).VEObject);
                Assert.True(inserted);
                Assert.Equal(0, tv.SelectedNode.Index);
                Assert.Equal(new[] { made.ItemID, proc.ItemID }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(
                    System.Linq.Enumerable.Cast<ItemInfo>(DocVersionInfo.Get(proc.MyDocVersion.VersionID).Procedures), i => i.ItemID)));
            }
        }
    }
}
