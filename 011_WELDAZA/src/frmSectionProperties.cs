using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    /// <summary>
    /// A section's properties (a library document's too); on OK the section is saved.
    /// </summary>
    public class frmSectionProperties : frmPropGrid
    {
        private SectionConfig _SectionConfig;
        public frmSectionProperties(SectionConfig sectionConfig)
            : base(sectionConfig, "Section Properties")
        {
            _SectionConfig = sectionConfig;
            // The steps that the Foldout Maintenance tab offers for foldouts are this section's when it holds the original steps.
            cbxOriginalSteps.Text = "Original Steps";
            cbxOriginalSteps.Location = new System.Drawing.Point(8, 9);
            cbxOriginalSteps.AutoSize = true;
            cbxOriginalSteps.Checked = sectionConfig.Section_OriginalSteps == "Y";
            btnOK.Parent.Controls.Add(cbxOriginalSteps);
            btnOK.Click += new EventHandler(btnOK_Click);
        }
        private CheckBox cbxOriginalSteps = new CheckBox();
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cbxOriginalSteps.Checked != (_SectionConfig.Section_OriginalSteps == "Y"))
                _SectionConfig.Section_OriginalSteps = cbxOriginalSteps.Checked ? "Y" : "N";
            if (_SectionConfig.MySection != null)
                _SectionConfig.MySection.Save();
        }
    }
}
