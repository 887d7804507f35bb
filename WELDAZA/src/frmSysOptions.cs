using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace WELDAZA
{
    /// <summary>
    /// The program's options, kept in the user's settings; saved on OK.
    /// </summary>
    public partial class frmSysOptions : Form
    {
        public frmSysOptions()
        {
            InitializeComponent();
            cmbColor.DataSource = Enum.GetValues(typeof(eOffice2007ColorScheme));
            cmbColor.SelectedItem = (eOffice2007ColorScheme)Properties.Settings.Default.SystemColor;
            // Style 3 shows the property grid in place of the property dialogs.
            cmbPropPageStyle.Items.AddRange(new object[] { "Dialogs", "Property Grid" });
            cmbPropPageStyle.SelectedIndex = Properties.Settings.Default.PropPageStyle == 3 ? 1 : 0;
            cbSeparateWindows.Checked = Properties.Settings.Default.SeparateWindows;
            cbStepTypeToolTip.Checked = Properties.Settings.Default.StepTypeToolTip;
            cbPasteNoReturns.Checked = Properties.Settings.Default.PasteNoReturns;
            cbPastePlainText.Checked = Properties.Settings.Default.PastePlainText;
            cbSyncEnhancedDocuments.Checked = Properties.Settings.Default.SyncEnhancedDocuments;
            txtVisioPath.Text = Properties.Settings.Default.VisioPath;
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cmbColor.SelectedItem != null)
                Properties.Settings.Default.SystemColor = (int)(eOffice2007ColorScheme)cmbColor.SelectedItem;
            Properties.Settings.Default.PropPageStyle = cmbPropPageStyle.SelectedIndex == 1 ? 3 : 1;
            Properties.Settings.Default.SeparateWindows = cbSeparateWindows.Checked;
            Properties.Settings.Default.StepTypeToolTip = cbStepTypeToolTip.Checked;
            Properties.Settings.Default.PasteNoReturns = cbPasteNoReturns.Checked;
            Properties.Settings.Default.PastePlainText = cbPastePlainText.Checked;
            Properties.Settings.Default.SyncEnhancedDocuments = cbSyncEnhancedDocuments.Checked;
            Properties.Settings.Default.VisioPath = txtVisioPath.Text;
            Properties.Settings.Default.Save();
            DevComponents.DotNetBar.RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable((eOffice2007ColorScheme)Properties.Settings.Default.SystemColor);
        }
        private void InitializeComponent()
        {
            this.lblColor = new System.Windows.Forms.Label();
            this.cmbColor = new System.Windows.Forms.ComboBox();
            this.lblPropPageStyle = new System.Windows.Forms.Label();
            this.cmbPropPageStyle = new System.Windows.Forms.ComboBox();
            this.cbSeparateWindows = new System.Windows.Forms.CheckBox();
            this.cbStepTypeToolTip = new System.Windows.Forms.CheckBox();
            this.cbPasteNoReturns = new System.Windows.Forms.CheckBox();
            this.cbPastePlainText = new System.Windows.Forms.CheckBox();
            this.cbSyncEnhancedDocuments = new System.Windows.Forms.CheckBox();
            this.lblVisioPath = new System.Windows.Forms.Label();
            this.txtVisioPath = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblColor.Location = new System.Drawing.Point(12, 15);
            this.lblColor.Size = new System.Drawing.Size(110, 20);
            this.lblColor.Text = "Color Scheme:";
            this.cmbColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColor.Location = new System.Drawing.Point(130, 12);
            this.cmbColor.Size = new System.Drawing.Size(200, 21);
            this.lblPropPageStyle.Location = new System.Drawing.Point(12, 43);
            this.lblPropPageStyle.Size = new System.Drawing.Size(110, 20);
            this.lblPropPageStyle.Text = "Property Pages:";
            this.cmbPropPageStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPropPageStyle.Location = new System.Drawing.Point(130, 40);
            this.cmbPropPageStyle.Size = new System.Drawing.Size(200, 21);
            this.cbSeparateWindows.Location = new System.Drawing.Point(12, 70);
            this.cbSeparateWindows.Size = new System.Drawing.Size(318, 20);
            this.cbSeparateWindows.Text = "Separate windows for enhanced documents";
            this.cbStepTypeToolTip.Location = new System.Drawing.Point(12, 94);
            this.cbStepTypeToolTip.Size = new System.Drawing.Size(318, 20);
            this.cbStepTypeToolTip.Text = "Show step type tool tips";
            this.cbPasteNoReturns.Location = new System.Drawing.Point(12, 118);
            this.cbPasteNoReturns.Size = new System.Drawing.Size(318, 20);
            this.cbPasteNoReturns.Text = "Paste without hard returns";
            this.cbPastePlainText.Location = new System.Drawing.Point(12, 142);
            this.cbPastePlainText.Size = new System.Drawing.Size(318, 20);
            this.cbPastePlainText.Text = "Paste plain text";
            this.cbSyncEnhancedDocuments.Location = new System.Drawing.Point(12, 166);
            this.cbSyncEnhancedDocuments.Size = new System.Drawing.Size(318, 20);
            this.cbSyncEnhancedDocuments.Text = "Keep enhanced documents in step";
            this.lblVisioPath.Location = new System.Drawing.Point(12, 195);
            this.lblVisioPath.Size = new System.Drawing.Size(110, 20);
            this.lblVisioPath.Text = "Visio Path:";
            this.txtVisioPath.Location = new System.Drawing.Point(130, 192);
            this.txtVisioPath.Size = new System.Drawing.Size(200, 20);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(174, 225);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 225);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(342, 262);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblColor, this.cmbColor, this.lblPropPageStyle, this.cmbPropPageStyle, this.cbSeparateWindows, this.cbStepTypeToolTip, this.cbPasteNoReturns, this.cbPastePlainText, this.cbSyncEnhancedDocuments, this.lblVisioPath, this.txtVisioPath, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSysOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WELDAZA Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.ComboBox cmbColor;
        private System.Windows.Forms.Label lblPropPageStyle;
        private System.Windows.Forms.ComboBox cmbPropPageStyle;
        private System.Windows.Forms.CheckBox cbSeparateWindows;
        private System.Windows.Forms.CheckBox cbStepTypeToolTip;
        private System.Windows.Forms.CheckBox cbPasteNoReturns;
        private System.Windows.Forms.CheckBox cbPastePlainText;
        private System.Windows.Forms.CheckBox cbSyncEnhancedDocuments;
        private System.Windows.Forms.Label lblVisioPath;
        private System.Windows.Forms.TextBox txtVisioPath;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
