using System;
using DevComponents.DotNetBar.Controls;
using System.Windows.Forms;
using System.Drawing;
using WELDAZA.CSLA.Library;
using Csla;
using System.IO;

namespace Jaldalin.Controls.Library
{
    public partial class DisplayLibDocs : UserControl
    {
        /// <summary>
        /// The library document this panel refers to; the panel itself neither reads nor sets it.
        /// </summary>
        public DocumentInfo CurLibDoc
        {
            get { return _CurLibDoc; }
            set { _CurLibDoc = value; }
        }
        private DocumentInfo _CurLibDoc;

        public DocumentInfoList LibDocList
        {
            get { return _LibDocList; }
            set { _LibDocList = value; }
        }
        private DocumentInfoList _LibDocList;

        private Color saveGroupPanelUsages;
        private DisplayTabControl _DisplayTabControl;
        /// <summary>
        /// Index into both listBoxLibDocs and LibDocList, or -1 when nothing is selected. It
        /// survives a list refill so SetSelectedLibDoc can restore it.
        /// </summary>
        private int _SelectedLibDoc = -1;
        /// <summary>
        /// While true, the TextChanged and usage-selection handlers ignore events raised by filling
        /// controls from code, so Save and Cancel stay disabled.
        /// </summary>
        private bool _InitializingLibDocList = false;
        /// <summary>
        /// Blocks re-entry into listBoxUsages_SelectedValueChanged. Every exit path clears it.
        /// </summary>
        private bool _ProcessingSelectedValueChanged = false;

        public event DisplayLibDocEvent PrintRequest;

        public DisplayLibDocs()
        {
            InitializeComponent();
            btnOpenLibDoc.Enabled = false;
            btnDelLibDoc.Enabled = false;
            // The list is still empty here, so Report starts disabled until LibDocListFillIn loads
            // entries.
            btnPrint.Enabled = (listBoxLibDocs.Items.Count > 0);
            saveGroupPanelUsages = groupPanelUsages.Style.BackColor;
        }
        public void LibDocListFillIn(DisplayTabControl tc)
        {
            _InitializingLibDocList = true;
            listBoxLibDocs.Items.Clear();
            tbComment.Clear();
            tbName.Clear();
            // Yellow marks that no library document is selected. UpdateUsageList turns it orange
            // on selection.
            this.groupPanelLibDocs.Style.BackColor = Color.Yellow;
            btnSave.Enabled = false;
            btnCancel.Enabled = false;
            LibDocList = DocumentInfoList.GetLibraries(true);
            // Items are added in LibDocList order, so a list box index is also a LibDocList index.
            for (int i = 0; i < LibDocList.Count; i++)
                listBoxLibDocs.Items.Add((((LibDocList[i].DocumentEntries == null) || (LibDocList[i].DocumentEntries.Count == 0)) ? "0 " : LibDocList[i].DocumentEntries.Count + " ") + LibDocList[i].DocumentTitle);
            _DisplayTabControl = tc;
            listBoxUsages.Items.Clear();
            _InitializingLibDocList = false;
            btnPrint.Enabled = (listBoxLibDocs.Items.Count > 0);
        }
        public void SetSelectedLibDoc()
        {
            if (_SelectedLibDoc >= 0 && _SelectedLibDoc < listBoxLibDocs.Items.Count)
                listBoxLibDocs.SelectedIndex = _SelectedLibDoc;
        }
        private void OnPrintRequest(DisplayLibDocEventArgs args)
        {
            if (PrintRequest != null)
                PrintRequest(this, args);
        }
        private void listBoxLibDocs_Click(object sender, EventArgs e)
        {
            UpdateUsageList();
        }
        public void RefreshLibDocPanel(DisplayTabControl tc)
        {
            int x = listBoxLibDocs.SelectedIndex;
            LibDocListFillIn(tc);
            // SelectedIndexChanged is wired to listBoxLibDocs_Click, so this assignment already
            // runs UpdateUsageList once.
            listBoxLibDocs.SelectedIndex = x;
            UpdateUsageList();
        }
        private void UpdateUsageList()
        {
            if (listBoxLibDocs.SelectedIndex == -1) return;
            this.groupPanelLibDocs.Style.BackColor = Color.Orange;
            _SelectedLibDoc = listBoxLibDocs.SelectedIndex;
            listBoxUsages.Items.Clear();
            tbComment.Clear();
            tbName.Clear();
            btnSave.Enabled = false;
            btnCancel.Enabled = false;
            // Setting the name and comment below raises TextChanged. This guard keeps those
            // changes from counting as user edits.
            _InitializingLibDocList = true;
            tbName.Text = LibDocList[_SelectedLibDoc].LibTitle;
            DocumentConfig config = new DocumentConfig(LibDocList[_SelectedLibDoc]);
            tbComment.Text = config.LibDoc_Comment;
            _InitializingLibDocList = false;
            DocumentInfo info = LibDocList[_SelectedLibDoc];
            ItemInfoList x = info.LibraryDocumentUsageList;
            // Green shows the document has usages. Otherwise the colour saved in the constructor
            // is restored.
            this.groupPanelUsages.Style.BackColor = ((info.LibraryDocumentUsageList == null) || (info.LibraryDocumentUsageList.Count == 0)) ? saveGroupPanelUsages : Color.LightGreen;
            // Delete and Open are enabled only when the usage list is null. Any non-null list,
            // even an empty one, keeps them disabled.
            if (x == null)
            {
                // no usages
                btnDelLibDoc.Enabled = true;
                btnOpenLibDoc.Enabled = true;
            }
            else
            {
                btnDelLibDoc.Enabled = false;
                btnOpenLibDoc.Enabled = false;
                foreach (ItemInfo y in info.LibraryDocumentUsageList)
                    if (y.MyDocVersion != null)
                        listBoxUsages.Items.Add(y.MyProcedure + " - " + y.DisplayNumber + " " + y.DisplayText);
                btnPrint.Enabled = (listBoxLibDocs.Items.Count > 0);
            }
        }
        private void btnDelLibDoc_Click(object sender, EventArgs e)
        {
            DocumentInfo info = LibDocList[_SelectedLibDoc];
            try
            {
                Document.Delete(info.DocID);
            }
            catch (Exception exc)
            {
                // A failed delete is only written to the console. The list is refilled either way.
                Console.WriteLine("error deleting doc = " + exc.Message);
            }
            LibDocListFillIn(_DisplayTabControl);
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            bool changes = false;
            DocumentInfo info = LibDocList[_SelectedLibDoc];
            Document scsDoc = Document.Get(info.DocID);

            // Compared with the cached list values, so nothing is saved unless the name or comment
            // differs.
            if (tbName.Text != LibDocList[_SelectedLibDoc].LibTitle)
            {
                changes = true;
                scsDoc.LibTitle = tbName.Text;
            }
            DocumentConfig config = new DocumentConfig(LibDocList[_SelectedLibDoc]);
            if (tbComment.Text != config.LibDoc_Comment)
            {
                changes = true;
                config.LibDoc_Comment = tbComment.Text;
                scsDoc.Config = config.ToString();
            }
            if (changes)
            {
                scsDoc.Save();
                // The refill clears the selection, so the index is kept in a local variable and
                // reselected afterwards.
                int selectedLibDoc = _SelectedLibDoc;
                LibDocListFillIn(_DisplayTabControl);
                listBoxLibDocs.SelectedIndex = selectedLibDoc;
                UpdateUsageList();
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DocumentInfo info = LibDocList[_SelectedLibDoc];
            Document scsDoc = Document.Get(info.DocID);
            // The name is reloaded from a freshly fetched Document, and the comment from the
            // cached list entry.
            tbName.Text = scsDoc.LibTitle;
            DocumentConfig config = new DocumentConfig(LibDocList[_SelectedLibDoc]);
            tbComment.Text = config.LibDoc_Comment;
            btnSave.Enabled = false;
            btnCancel.Enabled = false;
        }
        private void btnOpenLibDoc_Click(object sender, EventArgs e)
        {
            DocumentInfo info = LibDocList[_SelectedLibDoc];
            _DisplayTabControl.OpenDSOTabPage(info);
        }
        private void tbName_TextChanged(object sender, EventArgs e)
        {
            if (_InitializingLibDocList) return;
            btnSave.Enabled = true;
            btnCancel.Enabled = true;
        }
        private void tbComment_TextChanged(object sender, EventArgs e)
        {
            if (_InitializingLibDocList) return;
            btnSave.Enabled = true;
            btnCancel.Enabled = true;
        }

        private void btnImpLibDoc_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = @"c:\";
            openFileDialog1.Filter = "Word files (*.doc;*.rtf;*.docx)|*.doc;*.rtf;*.docx|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 0;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                int docid = 0;
                int tries = 0;
                // SaveTheDoc returns 0 after an I/O error and a 2-second wait, which gives up to 4
                // attempts. A return of -1 means another error, and it ends the loop at once.
                while (docid == 0 && tries < 4)
                {
                    tries++;
                    docid = SaveTheDoc(openFileDialog1.FileName, Path.GetFileNameWithoutExtension(openFileDialog1.SafeFileName));
                }
                if (docid > 0)
                {
                    LibDocListFillIn(_DisplayTabControl);
                    int index = 0;
                    // This fresh list is matched by position against the list box, assuming both
                    // come back in the same order. If the new ID is not found, the first entry is
                    // selected.
                    DocumentInfoList x = DocumentInfoList.GetLibraries(true);
                    for (int c = 0; c < listBoxLibDocs.Items.Count; c++)
                        if (x[c].DocID == docid)
                        {
                            index = c;
                            break;
                        }
                    listBoxLibDocs.SelectedIndex = index;
                }
            }
        }
        private int SaveTheDoc(string temppath, string title)
        {
            try
            {
                FileInfo objDocInfo = new FileInfo(temppath);
                // FileShare.ReadWrite allows opening a file that another process still has open
                // for writing.
                FileStream objStream = File.Open(temppath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                long lngLen = objStream.Length;
                byte[] objbyteBLOB = new byte[lngLen];
                int intLen = objStream.Read(objbyteBLOB, 0, (int)lngLen);
                objStream.Close();
                // An empty title is passed as null.
                string s = (title == null || title == "") ? null : title;
                Document doc = Document.MakeDocument(s, objbyteBLOB, null, null, objDocInfo.Extension);
                return doc.DocID;
            }
            catch (IOException)
            {
                Wait(2);
                return (0);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Could not save the document, {0}, {1}", e.Message, e.InnerException));
                return(-1);
            }
        }
        private void Wait(int n)
        {
            DateTime stop = DateTime.Now.AddSeconds(n);
            while (DateTime.Now < stop)
            {
                // DoEvents keeps the UI responsive during the wait instead of blocking the message
                // loop.
                Application.DoEvents();
            }
        }
        private void listBoxUsages_SelectedValueChanged(object sender, EventArgs e)
        {
            if (_InitializingLibDocList) return;
            if (_ProcessingSelectedValueChanged) return;
            _ProcessingSelectedValueChanged = true;
            if (listBoxUsages.SelectedIndex == -1)
            {
                _ProcessingSelectedValueChanged = false;
                return;
            }
            DocumentInfo docInfo = LibDocList[listBoxLibDocs.SelectedIndex];
            if (docInfo.DocContent == null)
            {
                MessageBox.Show("No Content in this document");
                _ProcessingSelectedValueChanged = false;
                return;
            }
            // Guards against a selection index outside the usage list.
            if (listBoxUsages.SelectedIndex < docInfo.LibraryDocumentUsageList.Count && listBoxUsages.SelectedIndex >= 0)
            {
                ItemInfo itemInfo = docInfo.LibraryDocumentUsageList[listBoxUsages.SelectedIndex];
                if (itemInfo.MyDocVersion == null)
                    MessageBox.Show("This usage is not connected properly", "Disconnected Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    _DisplayTabControl.OpenItem(itemInfo);
            }
            _ProcessingSelectedValueChanged = false;
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            OnPrintRequest(new DisplayLibDocEventArgs("Library Document Usage", LibDocList));
        }
    }
}
