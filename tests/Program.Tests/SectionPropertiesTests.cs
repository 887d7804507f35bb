using System;
using System.Windows.Forms;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>A section made a Word document, linked to a library document, in its properties dialog.</summary>
    [Collection("Main database")]
    public class SectionPropertiesTests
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
        public void SectionTypeShownAndAWordSectionLinkedToALibraryDocument()
        {
            ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Section properties 1"), null, "SP-1", "A step");
            Document libDoc = Document.MakeDocument("Pump lineup", System.Text.Encoding.ASCII.GetBytes("Line up pump P-1\r\n"), "", "", ".Doc");
            SectionConfig config = Section.Get(proc.Sections[0].ItemID).SectionConfig;
            using (frmSectionProperties frm = new frmSectionProperties(config))
            {
                frm.Show();
                // The grid shows the Format group with the Section Type in it.
                GridItem root = Find<PropertyGrid>(frm).SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                GridItem type = null;
                foreach (GridItem category in root.GridItems)
                    if (category.Label == "Format")
                        foreach (GridItem item in category.GridItems) if (item.Label == "Section Type") type = item;
                Assert.NotNull(type);
                Assert.Equal("Procedure Steps", type.Value);
                config.MySectionType = "Word Document";
                ComboBox libDocs = Find<ComboBox>(frm);
                libDocs.SelectedIndex = libDocs.Items.IndexOf("Pump lineup");
                ((Button)frm.AcceptButton).PerformClick(); // OK
            }
            SectionInfo si = SectionInfo.Get(proc.Sections[0].ItemID);
            Assert.False(si.IsStepSection);
            Assert.Equal(libDoc.DocID, si.MyContent.MyEntry.DocID);
            // The Lib Docs panel lists the section as the document's usage.
            foreach (DocumentInfo di in DocumentInfoList.GetLibraries(true))
                if (di.DocID == libDoc.DocID) Assert.Equal(si.ItemID, di.LibraryDocumentUsageList[0].ItemID);
        }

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
            Jaldalin.Controls.Library.DisplayFoldoutMaint foldoutMaint = new Jaldalin.Controls.Library.DisplayFoldoutMaint();
            foldoutMaint.MyItemInfo = ProcedureInfo.Get(proc.ItemID);
            Assert.Equal(proc.Sections[0].ItemID, foldoutMaint.MainStepSection.ItemID);
        }
    }
}
