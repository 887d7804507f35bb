using System;
using System.Windows.Forms;

namespace WELDAZA
{
    /// <summary>
    /// On import, when the exported RO folder differs from the working draft's: use the draft's ROs, turn the ROs into text, or cancel.
    /// </summary>
    public partial class dlgImpHowToHandleROs : Form
    {
        public string ImportedROFolder { get { return lblImported.Text; } set { lblImported.Text = "Exported RO folder: " + value; } }
        public string WorkingDraftROFolder { get { return lblWorkingDraft.Text; } set { lblWorkingDraft.Text = "Working draft RO folder: " + value; } }
        private bool _CancelImport = true;
        public bool CancelImport { get { return _CancelImport; } }
        private bool _ConvertROsToText = false;
        public bool ConvertROsToText { get { return _ConvertROsToText; } }
        public dlgImpHowToHandleROs()
        {
            InitializeComponent();
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            _CancelImport = false;
            _ConvertROsToText = rbConvertToText.Checked;
        }
        private void InitializeComponent()
        {
            this.lblImported = new System.Windows.Forms.Label();
            this.lblWorkingDraft = new System.Windows.Forms.Label();
            this.rbUseWorkingDraft = new System.Windows.Forms.RadioButton();
            this.rbConvertToText = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblImported.Location = new System.Drawing.Point(12, 10);
            this.lblImported.Size = new System.Drawing.Size(420, 20);
            this.lblWorkingDraft.Location = new System.Drawing.Point(12, 32);
            this.lblWorkingDraft.Size = new System.Drawing.Size(420, 20);
            this.rbUseWorkingDraft.Checked = true;
            this.rbUseWorkingDraft.Location = new System.Drawing.Point(12, 60);
            this.rbUseWorkingDraft.Size = new System.Drawing.Size(420, 20);
            this.rbUseWorkingDraft.Text = "Use the working draft's RO values";
            this.rbConvertToText.Location = new System.Drawing.Point(12, 84);
            this.rbConvertToText.Size = new System.Drawing.Size(420, 20);
            this.rbConvertToText.Text = "Convert the imported ROs to text";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(276, 115);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "Import";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(357, 115);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(444, 152);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblImported, this.lblWorkingDraft, this.rbUseWorkingDraft, this.rbConvertToText, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgImpHowToHandleROs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Referenced Objects";
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Label lblImported;
        private System.Windows.Forms.Label lblWorkingDraft;
        private System.Windows.Forms.RadioButton rbUseWorkingDraft;
        private System.Windows.Forms.RadioButton rbConvertToText;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
