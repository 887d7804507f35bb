using System;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
    /// <summary>Word sections: typed and saved in their Word tab.</summary>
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
    }
}
