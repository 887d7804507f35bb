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
            : base(ForSection(sectionConfig), "Section Properties")
        {
            _SectionConfig = sectionConfig;
            btnOK.Click += new EventHandler(btnOK_Click);
        }
        /// <summary>
        /// The section types offered (the format's document styles) are those of this section's
        /// format: the converter is given the section before the grid reads its Section Type.
        /// </summary>
        private static SectionConfig ForSection(SectionConfig sectionConfig)
        {
            if (sectionConfig.MySection != null) DocStyleListConverter.MySection = sectionConfig.MySection;
            return sectionConfig;
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            Section section = _SectionConfig.MySection;
            if (section == null) return;
            section.Save();
            // A section whose type is now a Word document gets a document (empty at first) and the
            // entry that joins it to the section's content; the section then opens in a Word tab.
            if (!SectionInfo.Get(section.ItemID).IsStepSection && section.MyContent.MyEntry.MyDocument == null)
            {
                section.MyContent.MyEntry.MyDocument = Document.MakeDocument(null, new byte[0], null, null, ".Doc");
                section.MyContent.MyEntry.Save();
                ContentInfo.Refresh(section.MyContent);
            }
        }
    }
}
