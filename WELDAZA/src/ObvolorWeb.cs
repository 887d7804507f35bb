using System;
using System.Windows.Forms;

namespace WELDAZA
{
    /// <summary>
    /// A small browser window for the product's web pages: the address typed is shown below it.
    /// </summary>
    public partial class ObvolorWeb : Form
    {
        public ObvolorWeb()
        {
            InitializeComponent();
        }
        private void txtAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && txtAddress.Text != "")
                webBrowser1.Navigate(txtAddress.Text);
        }
        private void InitializeComponent()
        {
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            this.txtAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAddress_KeyDown);
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.txtAddress);
            this.Name = "ObvolorWeb";
            this.Text = "WELDAZA on the Web";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.WebBrowser webBrowser1;
    }
}
