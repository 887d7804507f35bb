using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
    [Collection("Main database")]
    public class FindAndSpellTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = (c.Name == name ? c as T : null) ?? Find<T>(c, name);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void FindSelectsEachStepInTurnAndReplaceAllSavesThem()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Find 1"), null, "OP-41", "Open the drain valve", "Start the pump", "Close the Drain");
            ItemInfo first = proc.Sections[0].Steps[0];
            ItemInfo third = proc.Sections[0].Steps[2];
            using (Form form = new Form())
            using (FindReplace dlg = new FindReplace())
            {
                DisplayTabControl tc = new DisplayTabControl();
                form.Controls.Add(tc);
                form.Show();
                StepPanel panel = tc.OpenItem(first).MyStepTabPanel.MyStepPanel;
                panel.SelectedEditItem.PositionToStart();
                dlg.MyEditItem = panel.SelectedEditItem;
                Find<TextBox>(dlg, "txtFind").Text = "drain";
                Assert.True(dlg.FindNext());
                Assert.Same(panel._LookupEditItems[first.ItemID], panel.SelectedEditItem);
                Assert.Equal(9, panel.SelectedEditItem.MyStepRTB.SelectionStart);
                Assert.True(dlg.FindNext());
                Assert.Same(panel._LookupEditItems[third.ItemID], panel.SelectedEditItem);
                Assert.Equal("Drain", panel.SelectedEditItem.SelectedTextForFind);

                Find<TextBox>(dlg, "txtReplace").Text = "vent";
                Assert.Equal(2, dlg.ReplaceAll());
            }
            Assert.Equal("Open the vent valve", ContentInfo.Get(first.MyContent.ContentID).Text);
            Assert.Equal("Close the vent", ContentInfo.Get(third.MyContent.ContentID).Text);
        }
    

        [Fact]
        public void SpellCheckOffersTheWordAndSavesTheChange()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Spell 1"), null, "OP-42", "Open the valve", "Close the vlave slowly");
            ItemInfo second = proc.Sections[0].Steps[1];
            System.Collections.Generic.List<string> offered = new System.Collections.Generic.List<string>();
            using (Form form = new Form())
            using (Timer user = new Timer())
            {
                DisplayTabControl tc = new DisplayTabControl();
                form.Controls.Add(tc);
                form.Show();
                StepPanel panel = tc.OpenItem(proc.Sections[0].Steps[0]).MyStepTabPanel.MyStepPanel;
                // The user: changes the word offered to "valve", then closes the closing message.
                user.Interval = 200;
                user.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        ListBox list = Find<ListBox>(open, "lstSuggestions");
                        if (list != null)
                        {
                            offered.Add(panel.SelectedEditItem.SelectedTextForFind);
                            list.SelectedItem = "valve";
                            Find<Button>(open, "btnChange").PerformClick();
                            return;
                        }
                        if (open != form) { open.Close(); return; }
                    }
                };
                user.Start();
                ObvolorSpellCheck checker = new ObvolorSpellCheck();
                checker.MyEditItem = panel.SelectedEditItem;
                checker.DoSpellCheck();
            }
            Assert.Equal(new[] { "vlave" }, offered);
            Assert.Equal("Close the valve slowly", ContentInfo.Get(second.MyContent.ContentID).Text);
        }
    }
}
