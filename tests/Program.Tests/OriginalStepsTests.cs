using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>A section's Original Steps, ticked in its properties while its procedure is open, is read at once.</summary>
    [Collection("Main database")]
    public class OriginalStepsTests
    {
        [Fact]
        public void OriginalStepsTickedWhileTheProcedureIsOpen_TheFoldoutMaintenanceTabListsTheFoldoutAndTheSteps()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Original steps 2"), null, "OS-2", "Start the pump", "Watch the pressure");
            Item.MakeNewItem(null, proc.Sections[0], "F", "FOLDOUT Pressure chart", 10000, E_FromType.Section);
            proc = ProcedureInfo.GetItemAndChildren(proc.ItemID);
            // The procedure's tab is open: the Foldout Maintenance tab has read its sections' configs and lists nothing.
            DisplayFoldoutMaint foldoutMaint = new DisplayFoldoutMaint();
            foldoutMaint.MyItemInfo = proc;
            using (frmSectionProperties form = new frmSectionProperties(Section.Get(proc.Sections[0].ItemID).SectionConfig))
            {
                form.Show();
                foreach (Control panel in form.Controls)
                    foreach (Control c in panel.Controls)
                        if (c.Text == "Original Steps") ((CheckBox)c).Checked = true;
                form.AcceptButton.PerformClick();
            }
            // As the main window fills the tab again when the properties are saved.
            foldoutMaint.MyItemInfo = foldoutMaint.MyItemInfo;
            ListBox foldouts = null, steps = null;
            foreach (Control group in foldoutMaint.Controls)
                foreach (Control c in group.Controls)
                    if (c is CheckedListBox) steps = (ListBox)c; else if (c is ListBox) foldouts = (ListBox)c;
            Assert.Equal("FOLDOUT Pressure chart", ((SectionInfo)foldouts.Items[0]).DisplayText);
            Assert.Equal(2, steps.Items.Count);
        }
    }
}
