using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs of several parts done one after another on the main window.</summary>
    [Collection("Main database")]
    public class MergedJobsTests
    {
        [Fact]
        public void SectionRenamedInItsPropertiesShowsInTheOpenTabAndAnEditThereIsSaved()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Merged rename"), null, "MR-1", "Strike the arc");
            int sectID = proc.Sections[0].ItemID;
            using (frmWELDAZA main = new frmWELDAZA())
            {
                main.Show();
                Application.DoEvents();
                main.OpenItem(proc);
                SectionConfig config = Section.Get(sectID).SectionConfig;
                using (frmSectionProperties frm = new frmSectionProperties(config))
                {
                    frm.Show();
                    config.Title = "Brazing";
                    ((Button)frm.AcceptButton).PerformClick(); // OK
                }
                DisplayTabControl tc = (DisplayTabControl)typeof(frmWELDAZA).GetField("tc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                EditItem sect = tc.SelectedDisplayTabItem.MyStepTabPanel.MyStepPanel._LookupEditItems[sectID];
                Assert.Equal("Brazing", sect.MyStepRTB.Text);
                sect.MyStepRTB.AppendText(" and welding");
                sect.SaveContents();
                main.Close();
            }
            Assert.Equal("Brazing and welding", ItemInfo.Get(sectID).MyContent.Text);
        }
    }
}
