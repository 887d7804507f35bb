using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    /// <summary>
    /// Picks the date from which the procedure's changes get change bars (ProcedureConfig.Print_ChangeBarDate).
    /// </summary>
    public partial class dlgSetChangeBarStartDate : Form
    {
        private ProcedureConfig _ProcedureConfig;
        public dlgSetChangeBarStartDate(ProcedureConfig procedureConfig)
        {
            _ProcedureConfig = procedureConfig;
            InitializeComponent();
            DateTime dt;
            if (DateTime.TryParse(_ProcedureConfig.Print_ChangeBarDate, out dt))
                dtpStart.Value = dt;
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            _ProcedureConfig.Print_ChangeBarDate = dtpStart.Value.ToString("MM/dd/yyyy HH:mm:ss");
        }
        private void InitializeComponent()
        {
            this.lblStart = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblStart.Location = new System.Drawing.Point(12, 15);
            this.lblStart.Size = new System.Drawing.Size(260, 20);
            this.lblStart.Text = "Show change bars for changes made after:";
            this.dtpStart.CustomFormat = "MM/dd/yyyy HH:mm";
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(12, 40);
            this.dtpStart.Size = new System.Drawing.Size(260, 20);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(116, 75);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(197, 75);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 112);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgSetChangeBarStartDate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Bar Start Date";
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
