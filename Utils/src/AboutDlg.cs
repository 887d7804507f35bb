using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Utils
{
	/// <summary>
	/// Summary description for AboutDlg.
	/// </summary>
	public class AboutDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnHlpAbtOK;
		private System.Windows.Forms.Label CopyrightMessage;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label lblProgName;
		private System.Windows.Forms.Label lblVerRelNums;
		private System.Windows.Forms.Label lblSerialNumber;
		private System.Windows.Forms.Label lblSerialNumTitle;
		private System.Windows.Forms.Label lblUserID;
		private System.Windows.Forms.LinkLabel JaldalinWebLink;
		private System.Windows.Forms.Label lblLicenseTab;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because it creates the labels. The assignments after
		/// it replace the designer placeholders such as "Program Name", and a null argument leaves
		/// that label blank.
		/// </summary>
		public AboutDlg(string ProgName, string SerialNoStr, string SnTitleTab, string SerialNoTitle, string VerRel, string cpyrght, string UIDstr)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			CopyrightMessage.Text = cpyrght;
			lblProgName.Text = ProgName;
			lblVerRelNums.Text = VerRel;
			lblSerialNumber.Text = SerialNoStr;
			lblSerialNumTitle.Text = SerialNoTitle;
			lblUserID.Text = UIDstr;
			lblLicenseTab.Text = SnTitleTab;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components stays null unless something is added to it, so it is disposed only
				// when it exists; the base Dispose then frees the controls.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutDlg));
			this.btnHlpAbtOK = new System.Windows.Forms.Button();
			this.lblProgName = new System.Windows.Forms.Label();
			this.lblVerRelNums = new System.Windows.Forms.Label();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.CopyrightMessage = new System.Windows.Forms.Label();
			this.lblUserID = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.lblSerialNumTitle = new System.Windows.Forms.Label();
			this.JaldalinWebLink = new System.Windows.Forms.LinkLabel();
			this.lblLicenseTab = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnHlpAbtOK
			// 
			this.btnHlpAbtOK.BackColor = System.Drawing.Color.YellowGreen;
			this.btnHlpAbtOK.Font = new System.Drawing.Font("Tahoma", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnHlpAbtOK.Location = new System.Drawing.Point(144, 160);
			this.btnHlpAbtOK.Name = "btnHlpAbtOK";
			this.btnHlpAbtOK.Size = new System.Drawing.Size(96, 32);
			this.btnHlpAbtOK.TabIndex = 0;
			this.btnHlpAbtOK.Text = "OK";
			this.btnHlpAbtOK.Click += new System.EventHandler(this.btnHlpAbtOK_Click);
			// 
			// lblProgName
			// 
			this.lblProgName.BackColor = System.Drawing.Color.Transparent;
			this.lblProgName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProgName.Location = new System.Drawing.Point(8, 8);
			this.lblProgName.Name = "lblProgName";
			this.lblProgName.Size = new System.Drawing.Size(360, 19);
			this.lblProgName.TabIndex = 1;
			this.lblProgName.Text = "Program Name";
			this.lblProgName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblVerRelNums
			// 
			this.lblVerRelNums.BackColor = System.Drawing.Color.Transparent;
			this.lblVerRelNums.Font = new System.Drawing.Font("Arial", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVerRelNums.Location = new System.Drawing.Point(8, 40);
			this.lblVerRelNums.Name = "lblVerRelNums";
			this.lblVerRelNums.Size = new System.Drawing.Size(352, 24);
			this.lblVerRelNums.TabIndex = 2;
			this.lblVerRelNums.Text = "Version 0 Release 0";
			this.lblVerRelNums.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblSerialNumber
			// 
			this.lblSerialNumber.BackColor = System.Drawing.Color.Transparent;
			this.lblSerialNumber.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSerialNumber.Location = new System.Drawing.Point(8, 72);
			this.lblSerialNumber.Name = "lblSerialNumber";
			this.lblSerialNumber.Size = new System.Drawing.Size(360, 16);
			this.lblSerialNumber.TabIndex = 3;
			this.lblSerialNumber.Text = "Serial Number: xx";
			this.lblSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CopyrightMessage
			// 
			this.CopyrightMessage.BackColor = System.Drawing.Color.Transparent;
			this.CopyrightMessage.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CopyrightMessage.Location = new System.Drawing.Point(8, 192);
			this.CopyrightMessage.Name = "CopyrightMessage";
			this.CopyrightMessage.Size = new System.Drawing.Size(232, 16);
			this.CopyrightMessage.TabIndex = 4;
			this.CopyrightMessage.Text = " Copyright C 1988 - 2008  All Rights Reserved";
			this.CopyrightMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblUserID
			// 
			this.lblUserID.BackColor = System.Drawing.Color.Transparent;
			this.lblUserID.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUserID.Location = new System.Drawing.Point(8, 136);
			this.lblUserID.Name = "lblUserID";
			this.lblUserID.Size = new System.Drawing.Size(360, 16);
			this.lblUserID.TabIndex = 6;
			this.lblUserID.Text = "User ID: xxxxx";
			this.lblUserID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Enabled = false;
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(272, 160);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(69, 32);
			this.pictureBox2.TabIndex = 7;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Visible = false;
			// 
			// lblSerialNumTitle
			// 
			this.lblSerialNumTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblSerialNumTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSerialNumTitle.Location = new System.Drawing.Point(112, 96);
			this.lblSerialNumTitle.Name = "lblSerialNumTitle";
			this.lblSerialNumTitle.Size = new System.Drawing.Size(256, 32);
			this.lblSerialNumTitle.TabIndex = 8;
			this.lblSerialNumTitle.Text = "Serial Number Title";
			// 
			// JaldalinWebLink
			// 
			this.JaldalinWebLink.Location = new System.Drawing.Point(248, 192);
			this.JaldalinWebLink.Name = "JaldalinWebLink";
			this.JaldalinWebLink.Size = new System.Drawing.Size(112, 16);
			this.JaldalinWebLink.TabIndex = 9;
			this.JaldalinWebLink.TabStop = true;
			this.JaldalinWebLink.Text = "Vendor Software";
			this.JaldalinWebLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.JaldalinWebLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// lblLicenseTab
			// 
			this.lblLicenseTab.BackColor = System.Drawing.Color.Transparent;
			this.lblLicenseTab.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLicenseTab.Location = new System.Drawing.Point(8, 96);
			this.lblLicenseTab.Name = "lblLicenseTab";
			this.lblLicenseTab.Size = new System.Drawing.Size(104, 24);
			this.lblLicenseTab.TabIndex = 10;
			this.lblLicenseTab.Text = "Licenced To:";
			// 
			// AboutDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.SystemColors.GrayText;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(370, 209);
			this.Controls.Add(this.lblLicenseTab);
			this.Controls.Add(this.JaldalinWebLink);
			this.Controls.Add(this.lblSerialNumTitle);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.lblUserID);
			this.Controls.Add(this.CopyrightMessage);
			this.Controls.Add(this.lblSerialNumber);
			this.Controls.Add(this.lblVerRelNums);
			this.Controls.Add(this.lblProgName);
			this.Controls.Add(this.btnHlpAbtOK);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.Load += new System.EventHandler(this.AboutDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closing the form ends a ShowDialog call or disposes a form opened with Show.
		/// </summary>
		private void btnHlpAbtOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Process.Start passes the string to the shell, which opens it with the default
			// handler for that kind of address.
			System.Diagnostics.Process.Start("www.vendor.example");		
		}

		private void AboutDlg_Load(object sender, System.EventArgs e)
		{
		
		}

	}
}
