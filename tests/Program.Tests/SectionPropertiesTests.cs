using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    [Collection("Main database")]
    public class SectionPropertiesTests
    {
        [Fact]
        public void OriginalStepsTickedInTheSectionProperties_GivesTheFoldoutMaintenanceTabItsSteps()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Original steps"), null, "OS-1", "Open the feed valve");
            // As the tree hands the section's properties to the main window.
            using (frmSectionProperties form = new frmSectionProperties(Section.Get(proc.Sections[0].ItemID).SectionConfig))
            {
                form.Show();
                CheckBox originalSteps = null;
                foreach (Control panel in form.Controls)
                    foreach (Control c in panel.Controls)
                        if (c.Text == "Original Steps") originalSteps = (CheckBox)c;
                originalSteps.Checked = true;
                form.AcceptButton.PerformClick();
            }
            DisplayFoldoutMaint foldoutMaint = new DisplayFoldoutMaint();
            foldoutMaint.MyItemInfo = ProcedureInfo.Get(proc.ItemID);
            Assert.Equal(proc.Sections[0].ItemID, foldoutMaint.MainStepSection.ItemID);
        }
    }
}
