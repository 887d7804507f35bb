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
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Spell 1"), null, "OP-42", "Close the vlave slowly", "Open the valve", "Vent the tnak");
            ItemInfo first = proc.Sections[0].Steps[0];
            System.Collections.Generic.List<string> offered = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<bool> changeable = new System.Collections.Generic.List<bool>();
            using (Form form = new Form())
            using (Timer user = new Timer())
            {
                DisplayTabControl tc = new DisplayTabControl();
                form.Controls.Add(tc);
                form.Show();
                StepPanel panel = tc.OpenItem(proc.Sections[0].Steps[1]).MyStepTabPanel.MyStepPanel;
                // The user: changes the word offered where Change is offered (ignores it where not),
                // then closes the closing message.
                user.Interval = 200;
                user.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        ListBox list = Find<ListBox>(open, "lstSuggestions");
                        if (list != null)
                        {
                            offered.Add(panel.SelectedEditItem.SelectedTextForFind);
                            changeable.Add(Find<Button>(open, "btnChange").Enabled);
                            Find<TextBox>(open, "txtChange").Text = offered[offered.Count - 1] == "tnak" ? "tank" : "valve";
                            Find<Button>(open, changeable[changeable.Count - 1] ? "btnChange" : "btnIgnore").PerformClick();
                            return;
                        }
                        if (open != form) { open.Close(); return; }
                    }
                };
                user.Start();
                // From the second step, round to the first: in view mode (read-only) the words are only offered.
                ObvolorSpellCheck checker = new ObvolorSpellCheck();
                panel.VwMode = E_ViewMode.View;
                checker.MyEditItem = panel._LookupEditItems[proc.Sections[0].Steps[1].ItemID];
                checker.DoSpellCheck();
                panel.VwMode = E_ViewMode.Edit;
                checker.DoSpellCheck();
            }
            Assert.Equal(new[] { "tnak", "vlave", "tnak", "vlave" }, offered);
            Assert.Equal(new[] { false, false, true, true }, changeable);
            Assert.Equal("Close the valve slowly", ContentInfo.Get(first.MyContent.ContentID).Text);
            Assert.Equal("Vent the tank", ContentInfo.Get(proc.Sections[0].Steps[2].MyContent.ContentID).Text);
        }
    }
}
