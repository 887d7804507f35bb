using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    /// <summary>
    /// A section's properties (a library document's too); on OK the section is saved. A Word
    /// section may be linked here to a library document (the main window then refreshes its Lib
    /// Docs panel).
    /// </summary>
    public class frmSectionProperties : frmPropGrid
    {
        private SectionConfig _SectionConfig;
        private DocumentInfoList _LibDocs;
        private ComboBox cbLibDoc;
        public frmSectionProperties(SectionConfig sectionConfig)
            : base(ForSection(sectionConfig), "Section Properties")
        {
            _SectionConfig = sectionConfig;
            // The steps that the Foldout Maintenance tab offers for foldouts are this section's when it holds the original steps.
            cbxOriginalSteps.Text = "Original Steps";
            cbxOriginalSteps.Location = new System.Drawing.Point(8, 9);
            cbxOriginalSteps.AutoSize = true;
            cbxOriginalSteps.Checked = sectionConfig.Section_OriginalSteps == "Y";
            btnOK.Parent.Controls.Add(cbxOriginalSteps);
            btnOK.Click += new EventHandler(btnOK_Click);
            if (sectionConfig.MySection != null) AddLibDocChoice();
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
        /// <summary>The library documents, with "(none)" first; the one the section uses is chosen.</summary>
        private void AddLibDocChoice()
        {
            _LibDocs = DocumentInfoList.GetLibraries(true);
            Panel pan = new Panel();
            Label lbl = new Label();
            cbLibDoc = new ComboBox();
            pan.Dock = DockStyle.Bottom;
            pan.Height = 30;
            lbl.Text = "Library Document:";
            lbl.SetBounds(6, 8, 110, 20);
            cbLibDoc.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLibDoc.SetBounds(120, 4, 270, 24);
            cbLibDoc.Items.Add("(none)");
            cbLibDoc.SelectedIndex = 0;
            Entry entry = _SectionConfig.MySection.MyContent.MyEntry;
            foreach (DocumentInfo di in _LibDocs)
            {
                cbLibDoc.Items.Add(di.DocumentTitle);
                if (di.DocID == entry.DocID) cbLibDoc.SelectedIndex = cbLibDoc.Items.Count - 1;
            }
            pan.Controls.Add(lbl);
            pan.Controls.Add(cbLibDoc);
            Controls.Add(pan);
        }
        private CheckBox cbxOriginalSteps = new CheckBox();
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cbxOriginalSteps.Checked != (_SectionConfig.Section_OriginalSteps == "Y"))
                _SectionConfig.Section_OriginalSteps = cbxOriginalSteps.Checked ? "Y" : "N";
            Section section = _SectionConfig.MySection;
            if (section == null) return;
            section.Save();
            // A section whose type is now a Word document gets a document and the entry that
            // joins it to the section's content; the section then opens in a Word tab. The
            // document is the library document chosen, else its own (empty at first; a copy of
            // the library document it leaves).
            if (SectionInfo.Get(section.ItemID).IsStepSection) return;
            Entry entry = section.MyContent.MyEntry;
            DocumentInfo libDoc = cbLibDoc.SelectedIndex > 0 ? _LibDocs[cbLibDoc.SelectedIndex - 1] : null;
            if (libDoc != null && entry.DocID != libDoc.DocID)
                entry.MyDocument = Document.Get(libDoc.DocID);
            else if (libDoc == null && entry.MyDocument == null)
                entry.MyDocument = Document.MakeDocument(null, new byte[0], null, null, ".Doc");
            else if (libDoc == null && (entry.MyDocument.LibTitle ?? "") != "")
                entry.MyDocument = Document.MakeDocument(null, entry.MyDocument.DocContent, entry.MyDocument.DocAscii, null, entry.MyDocument.FileExtension);
            else return;
            entry.Save();
            ContentInfo.Refresh(section.MyContent);
        }
    }
}
