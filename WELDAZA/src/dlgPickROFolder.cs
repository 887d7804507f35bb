using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WELDAZA
{
    /// <summary>
    /// On import, when the exported RO folder is not known here: picks one of this database's RO folders to use instead.
    /// </summary>
    public partial class dlgPickROFolder : Form
    {
        public string ImportedROFolder { get { return lblImported.Text; } set { lblImported.Text = value; } }
        public List<string> LocalROFolders
        {
            set
            {
                lbFolders.Items.Clear();
                foreach (string s in value) lbFolders.Items.Add(s);
            }
        }
        private string _SelectedROFolder;
        public string SelectedROFolder { get { return _SelectedROFolder; } }
        public dlgPickROFolder()
        {
            InitializeComponent();
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            _SelectedROFolder = lbFolders.SelectedItem as string;
        }
        private void InitializeComponent()
        {
            this.lblPrompt = new System.Windows.Forms.Label();
            this.lblImported = new System.Windows.Forms.Label();
            this.lbFolders = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblPrompt.Location = new System.Drawing.Point(12, 10);
            this.lblPrompt.Size = new System.Drawing.Size(400, 20);
            this.lblPrompt.Text = "The exported procedures use this RO folder, which is not known here:";
            this.lblImported.Location = new System.Drawing.Point(12, 32);
            this.lblImported.Size = new System.Drawing.Size(400, 20);
            this.lbFolders.Location = new System.Drawing.Point(12, 58);
            this.lbFolders.Size = new System.Drawing.Size(400, 120);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(256, 188);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "Use Folder";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 188);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 225);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblPrompt, this.lblImported, this.lbFolders, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "dlgPickROFolder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pick RO Folder";
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.Label lblImported;
        private System.Windows.Forms.ListBox lbFolders;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
