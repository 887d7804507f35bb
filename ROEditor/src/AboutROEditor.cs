using System;
using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Base.Library;

namespace ROEditor
{
	/// <summary>
	/// The RO editor's About box: program name, version, copyright and user.
	/// </summary>
	public class AboutROEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProgName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label CopyrightMessage;
		private System.Windows.Forms.Label lblUserID;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public AboutROEditor()
		{
			InitializeComponent();
			lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			lblUserID.Text = "User ID: " + ObvolorSettings.UserID;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblProgName = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.CopyrightMessage = new System.Windows.Forms.Label();
			this.lblUserID = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProgName
			// 
			this.lblProgName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProgName.Location = new System.Drawing.Point(16, 16);
			this.lblProgName.Name = "lblProgName";
			this.lblProgName.Size = new System.Drawing.Size(336, 24);
			this.lblProgName.TabIndex = 0;
			this.lblProgName.Text = "Referenced Object Editor";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(16, 48);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(336, 16);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.Text = "Version 0 Release 0";
			// 
			// CopyrightMessage
			// 
			this.CopyrightMessage.Location = new System.Drawing.Point(16, 72);
			this.CopyrightMessage.Name = "CopyrightMessage";
			this.CopyrightMessage.Size = new System.Drawing.Size(336, 16);
			this.CopyrightMessage.TabIndex = 2;
			this.CopyrightMessage.Text = " Copyright C 1988 - 2008  All Rights Reserved";
			// 
			// lblUserID
			// 
			this.lblUserID.Location = new System.Drawing.Point(16, 96);
			this.lblUserID.Name = "lblUserID";
			this.lblUserID.Size = new System.Drawing.Size(336, 16);
			this.lblUserID.TabIndex = 3;
			this.lblUserID.Text = "User ID: xxxxx";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(264, 128);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// AboutROEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(368, 168);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOK,
																		  this.lblUserID,
																		  this.CopyrightMessage,
																		  this.lblVersion,
																		  this.lblProgName});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutROEditor";
			this.Text = "About RO Editor";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
