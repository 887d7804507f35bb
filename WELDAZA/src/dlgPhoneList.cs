using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    /// <summary>
    /// Edits the working draft's phone list, kept in its config (group PhoneList, item Text).
    /// </summary>
    public partial class dlgPhoneList : Form
    {
        private DocVersionConfig _DocVersionConfig;
        public dlgPhoneList(DocVersionConfig docVersionConfig)
        {
            _DocVersionConfig = docVersionConfig;
            InitializeComponent();
            txtPhoneList.Text = _DocVersionConfig.GetValue("PhoneList", "Text");
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            _DocVersionConfig.SetValue("PhoneList", "Text", txtPhoneList.Text);
        }
        private void InitializeComponent()
        {
            this.txtPhoneList = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.txtPhoneList.Location = new System.Drawing.Point(12, 12);
            this.txtPhoneList.Multiline = true;
            this.txtPhoneList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPhoneList.Size = new System.Drawing.Size(400, 220);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(256, 240);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 240);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 277);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.txtPhoneList, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgPhoneList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Phone List";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.TextBox txtPhoneList;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
