using System;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;

namespace WELDAZA
{
    /// <summary>
    /// Sends the week's error log by mail: through the SMTP server given, or (OutlookEmail) through the user's own mail program.
    /// </summary>
    public partial class frmSendErrorLog : Form
    {
        private string _ErrorLogFileName;
        public bool OutlookEmail { get { return cbOutlookEmail.Checked; } }
        public string SMTPServer { get { return txtSMTPServer.Text; } }
        public string SMTPUser { get { return txtSMTPUser.Text; } }
        public frmSendErrorLog(bool outlookEmail, string smtpServer, string smtpUser, string errorLogFileName)
        {
            InitializeComponent();
            cbOutlookEmail.Checked = outlookEmail;
            txtSMTPServer.Text = smtpServer;
            txtSMTPUser.Text = smtpUser;
            _ErrorLogFileName = errorLogFileName;
            lblLog.Text = errorLogFileName;
        }
        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                if (OutlookEmail)
                {
                    // The mail program opens a message; the log is shown in its folder to be attached.
                    Process.Start("mailto:" + txtTo.Text + "?subject=WELDAZA Error Log");
                    Process.Start(Path.GetDirectoryName(_ErrorLogFileName));
                }
                else
                {
                    string copy = Path.Combine(Path.GetTempPath(), Path.GetFileName(_ErrorLogFileName));
                    // The log is open for writing, so a copy is attached.
                    File.Copy(_ErrorLogFileName, copy, true);
                    using (MailMessage msg = new MailMessage(txtSMTPUser.Text, txtTo.Text, "WELDAZA Error Log", Path.GetFileName(_ErrorLogFileName)))
                    {
                        msg.Attachments.Add(new Attachment(copy));
                        new SmtpClient(txtSMTPServer.Text).Send(msg);
                    }
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Log not sent", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void InitializeComponent()
        {
            this.lblLog = new System.Windows.Forms.Label();
            this.cbOutlookEmail = new System.Windows.Forms.CheckBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.lblSMTPServer = new System.Windows.Forms.Label();
            this.txtSMTPServer = new System.Windows.Forms.TextBox();
            this.lblSMTPUser = new System.Windows.Forms.Label();
            this.txtSMTPUser = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblLog.Location = new System.Drawing.Point(12, 10);
            this.lblLog.Size = new System.Drawing.Size(400, 20);
            this.cbOutlookEmail.Location = new System.Drawing.Point(12, 34);
            this.cbOutlookEmail.Size = new System.Drawing.Size(400, 20);
            this.cbOutlookEmail.Text = "Use my mail program";
            this.lblTo.Location = new System.Drawing.Point(12, 63);
            this.lblTo.Size = new System.Drawing.Size(100, 20);
            this.lblTo.Text = "Send to:";
            this.txtTo.Location = new System.Drawing.Point(120, 60);
            this.txtTo.Size = new System.Drawing.Size(292, 20);
            this.lblSMTPServer.Location = new System.Drawing.Point(12, 91);
            this.lblSMTPServer.Size = new System.Drawing.Size(100, 20);
            this.lblSMTPServer.Text = "SMTP Server:";
            this.txtSMTPServer.Location = new System.Drawing.Point(120, 88);
            this.txtSMTPServer.Size = new System.Drawing.Size(292, 20);
            this.lblSMTPUser.Location = new System.Drawing.Point(12, 119);
            this.lblSMTPUser.Size = new System.Drawing.Size(100, 20);
            this.lblSMTPUser.Text = "From:";
            this.txtSMTPUser.Location = new System.Drawing.Point(120, 116);
            this.txtSMTPUser.Size = new System.Drawing.Size(292, 20);
            this.btnSend.Location = new System.Drawing.Point(256, 148);
            this.btnSend.Size = new System.Drawing.Size(75, 25);
            this.btnSend.Text = "Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 148);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 185);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblLog, this.cbOutlookEmail, this.lblTo, this.txtTo, this.lblSMTPServer, this.txtSMTPServer, this.lblSMTPUser, this.txtSMTPUser, this.btnSend, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmSendErrorLog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send Error Log";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Label lblLog;
        private System.Windows.Forms.CheckBox cbOutlookEmail;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.TextBox txtTo;
        private System.Windows.Forms.Label lblSMTPServer;
        private System.Windows.Forms.TextBox txtSMTPServer;
        private System.Windows.Forms.Label lblSMTPUser;
        private System.Windows.Forms.TextBox txtSMTPUser;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnCancel;
    }
}
