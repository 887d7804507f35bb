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
    }
}
