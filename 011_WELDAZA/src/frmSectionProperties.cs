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
            btnOK.Click += new EventHandler(btnOK_Click);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_SectionConfig.MySection != null)
                _SectionConfig.MySection.Save();
        }
    }
}
