using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    /// <summary>
    /// Adds ("add") or edits ("edit") a user; the caller saves MyUser on OK.
    /// </summary>
    public partial class frmManageUser : Form
    {
        private string _Mode;
        private User _MyUser;
        public User MyUser
        {
            get { return _MyUser; }
            set
            {
                _MyUser = value;
                txtUserID.Text = value.UserID;
                txtFirstName.Text = value.FirstName;
                txtLastName.Text = value.LastName;
                txtPhone.Text = value.PhoneNumber;
                // A user's ID is fixed once the user exists.
                txtUserID.ReadOnly = _Mode != "add";
            }
        }
        public frmManageUser(string mode)
        {
            _Mode = mode;
            InitializeComponent();
            Text = mode == "add" ? "Add User" : "Edit User";
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtUserID.Text.Trim() == "" || txtUserID.Text.StartsWith("["))
            {
                MessageBox.Show("Enter a UserID", "No UserID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            // A user id is held by one user only.
            UserInfo same = UserInfo.GetByUserID(txtUserID.Text.Trim());
            if (same != null && same.UID != _MyUser.UID)
            {
                MessageBox.Show("A User with this UserID already exists.", "Add User", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            _MyUser.UserID = txtUserID.Text.Trim();
            // The user who makes the change is recorded with it.
            if (string.IsNullOrEmpty(_MyUser.UsrID)) _MyUser.UsrID = Jaldalin.Base.Library.ObvolorSettings.UserID;
            _MyUser.FirstName = txtFirstName.Text;
            _MyUser.LastName = txtLastName.Text;
            _MyUser.PhoneNumber = txtPhone.Text;
        }
        private void InitializeComponent()
        {
            this.lblUserID = new System.Windows.Forms.Label();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblUserID.Location = new System.Drawing.Point(12, 15);
            this.lblUserID.Size = new System.Drawing.Size(90, 20);
            this.lblUserID.Text = "UserID:";
            this.txtUserID.Location = new System.Drawing.Point(110, 12);
            this.txtUserID.Size = new System.Drawing.Size(200, 20);
            this.lblFirstName.Location = new System.Drawing.Point(12, 43);
            this.lblFirstName.Size = new System.Drawing.Size(90, 20);
            this.lblFirstName.Text = "First Name:";
            this.txtFirstName.Location = new System.Drawing.Point(110, 40);
            this.txtFirstName.Size = new System.Drawing.Size(200, 20);
            this.lblLastName.Location = new System.Drawing.Point(12, 71);
            this.lblLastName.Size = new System.Drawing.Size(90, 20);
            this.lblLastName.Text = "Last Name:";
            this.txtLastName.Location = new System.Drawing.Point(110, 68);
            this.txtLastName.Size = new System.Drawing.Size(200, 20);
            this.lblPhone.Location = new System.Drawing.Point(12, 99);
            this.lblPhone.Size = new System.Drawing.Size(90, 20);
            this.lblPhone.Text = "Phone:";
            this.txtPhone.Location = new System.Drawing.Point(110, 96);
            this.txtPhone.Size = new System.Drawing.Size(200, 20);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(154, 130);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(235, 130);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(322, 167);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblUserID, this.txtUserID, this.lblFirstName, this.txtFirstName, this.lblLastName, this.txtLastName, this.lblPhone, this.txtPhone, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManageUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.TextBox txtUserID;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
