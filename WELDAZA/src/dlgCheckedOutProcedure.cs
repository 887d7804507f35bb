using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    /// <summary>
    /// Shows who has a procedure (or a library document section) checked out; an administrator can check it in.
    /// </summary>
    public partial class dlgCheckedOutProcedure : Form
    {
        private OwnerInfo _MyOwner;
        public dlgCheckedOutProcedure(ProcedureInfo pi, SectionInfo si, UserInfo user)
        {
            InitializeComponent();
            if (pi != null)
                _MyOwner = OwnerInfo.GetByItemID(pi.ItemID, CheckOutType.Procedure);
            else if (si != null && si.MyContent.MyEntry != null)
                _MyOwner = OwnerInfo.GetByItemID(si.MyContent.MyEntry.DocID, CheckOutType.Document);
            string name = pi != null ? pi.DisplayNumber : si == null ? "" : si.DisplayNumber;
            if (_MyOwner == null)
                lblInfo.Text = string.Format("{0} is not checked out.", name);
            else
            {
                SessionInfo session = _MyOwner.MySession;
                lblInfo.Text = string.Format("{0} is checked out to {1} on {2} since {3}.", name,
                    _MyOwner.SessionUserID, session == null ? "?" : session.MachineName, _MyOwner.DTSStart);
            }
            btnCheckIn.Enabled = _MyOwner != null && user != null && user.IsAdministrator();
        }
        private void btnCheckIn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Check it in? Changes the other user has not saved will be lost.", "Check In", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            _MyOwner.MySession.CheckInItem(_MyOwner.OwnerID);
            Close();
        }
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnCheckIn = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Size = new System.Drawing.Size(400, 50);
            this.btnCheckIn.Location = new System.Drawing.Point(256, 70);
            this.btnCheckIn.Size = new System.Drawing.Size(75, 25);
            this.btnCheckIn.Text = "Check In";
            this.btnCheckIn.Click += new System.EventHandler(this.btnCheckIn_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(337, 70);
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(424, 107);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblInfo, this.btnCheckIn, this.btnClose });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgCheckedOutProcedure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Checked Out";
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnCheckIn;
        private System.Windows.Forms.Button btnClose;
    }
}
