using System;
using System.Windows.Forms;

namespace WELDAZA
{
    /// <summary>
    /// The About box: the program's version and the database it works on.
    /// </summary>
    public partial class AboutWELDAZA : Form
    {
        public AboutWELDAZA()
        {
            InitializeComponent();
            lblVersion.Text = string.Format("Version {0}", Application.ProductVersion);
            try
            {
                lblDatabase.Text = string.Format("Database: {0} on {1}", WELDAZA.CSLA.Library.Database.ActiveDatabase, WELDAZA.CSLA.Library.Database.DBServer);
            }
            catch (Exception ex)
            {
                lblDatabase.Text = ex.Message;
            }
        }
        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblProduct.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(12, 12);
            this.lblProduct.Size = new System.Drawing.Size(360, 28);
            this.lblProduct.Text = "WELDAZA";
            this.lblVersion.Location = new System.Drawing.Point(12, 48);
            this.lblVersion.Size = new System.Drawing.Size(360, 20);
            this.lblDatabase.Location = new System.Drawing.Point(12, 72);
            this.lblDatabase.Size = new System.Drawing.Size(360, 40);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(297, 118);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(384, 155);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblDatabase);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutWELDAZA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About WELDAZA";
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.Button btnOK;
    }
}
