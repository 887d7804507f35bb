namespace Jaldalin.Controls.Library
{
	partial class frmImportWordContents
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txbWordFile = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelX1 = new DevComponents.DotNetBar.LabelX();
			this.btnBrowse = new DevComponents.DotNetBar.ButtonX();
			this.labelX2 = new DevComponents.DotNetBar.LabelX();
			this.txvStyle = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.txbLevel = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelX3 = new DevComponents.DotNetBar.LabelX();
			this.txbWrdText = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.btnOpen = new DevComponents.DotNetBar.ButtonX();
			this.btnPage = new DevComponents.DotNetBar.ButtonX();
			this.btnPrev = new DevComponents.DotNetBar.ButtonX();
			this.btnNext = new DevComponents.DotNetBar.ButtonX();
			this.ofd = new System.Windows.Forms.OpenFileDialog();
			this.btnNextIns = new DevComponents.DotNetBar.ButtonX();
			this.btnNextRpl = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// txbWordFile
			// 
			this.txbWordFile.Border.Class = "TextBoxBorder";
			this.txbWordFile.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txbWordFile.Location = new System.Drawing.Point(3, 29);
			this.txbWordFile.Name = "txbWordFile";
			this.txbWordFile.PreventEnterBeep = true;
			this.txbWordFile.Size = new System.Drawing.Size(452, 20);
			this.txbWordFile.TabIndex = 0;
			this.txbWordFile.TextChanged += new System.EventHandler(this.txbWordFile_TextChanged);
			// 
			// labelX1
			// 
			this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX1.Location = new System.Drawing.Point(2, 0);
			this.labelX1.Name = "labelX1";
			this.labelX1.Size = new System.Drawing.Size(75, 23);
			this.labelX1.TabIndex = 1;
			this.labelX1.Text = "Word File:";
			// 
			// btnBrowse
			// 
			this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnBrowse.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnBrowse.Location = new System.Drawing.Point(470, 12);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// labelX2
			// 
			this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX2.Location = new System.Drawing.Point(13, 58);
			this.labelX2.Name = "labelX2";
			this.labelX2.Size = new System.Drawing.Size(35, 23);
			this.labelX2.TabIndex = 3;
			this.labelX2.Text = "Style:";
			// 
			// txvStyle
			// 
			this.txvStyle.BackColor = System.Drawing.SystemColors.Control;
			this.txvStyle.Border.Class = "TextBoxBorder";
			this.txvStyle.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txvStyle.Location = new System.Drawing.Point(54, 58);
			this.txvStyle.Name = "txvStyle";
			this.txvStyle.PreventEnterBeep = true;
			this.txvStyle.ReadOnly = true;
			this.txvStyle.Size = new System.Drawing.Size(201, 20);
			this.txvStyle.TabIndex = 4;
			// 
			// txbLevel
			// 
			this.txbLevel.Border.Class = "TextBoxBorder";
			this.txbLevel.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txbLevel.Location = new System.Drawing.Point(353, 58);
			this.txbLevel.Name = "txbLevel";
			this.txbLevel.PreventEnterBeep = true;
			this.txbLevel.ReadOnly = true;
			this.txbLevel.Size = new System.Drawing.Size(36, 20);
			this.txbLevel.TabIndex = 6;
			// 
			// labelX3
			// 
			this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX3.Location = new System.Drawing.Point(312, 58);
			this.labelX3.Name = "labelX3";
			this.labelX3.Size = new System.Drawing.Size(35, 23);
			this.labelX3.TabIndex = 5;
			this.labelX3.Text = "Level:";
			// 
			// txbWrdText
			// 
			this.txbWrdText.Border.Class = "TextBoxBorder";
			this.txbWrdText.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txbWrdText.Location = new System.Drawing.Point(13, 84);
			this.txbWrdText.Multiline = true;
			this.txbWrdText.Name = "txbWrdText";
			this.txbWrdText.PreventEnterBeep = true;
			this.txbWrdText.Size = new System.Drawing.Size(442, 84);
			this.txbWrdText.TabIndex = 7;
			// 
			// btnOpen
			// 
			this.btnOpen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnOpen.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnOpen.Location = new System.Drawing.Point(470, 41);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(75, 23);
			this.btnOpen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnOpen.TabIndex = 8;
			this.btnOpen.Text = "Open";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnPage
			// 
			this.btnPage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnPage.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnPage.Location = new System.Drawing.Point(461, 84);
			this.btnPage.Name = "btnPage";
			this.btnPage.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F10);
			this.btnPage.Size = new System.Drawing.Size(84, 23);
			this.btnPage.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnPage.TabIndex = 9;
			this.btnPage.Text = "Page (F10)";
			this.btnPage.Click += new System.EventHandler(this.btnPage_Click);
			// 
			// btnPrev
			// 
			this.btnPrev.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnPrev.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnPrev.Location = new System.Drawing.Point(461, 116);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F11);
			this.btnPrev.Size = new System.Drawing.Size(84, 23);
			this.btnPrev.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnPrev.TabIndex = 10;
			this.btnPrev.Text = "Previous (F11)";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// btnNext
			// 
			this.btnNext.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnNext.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnNext.Location = new System.Drawing.Point(461, 145);
			this.btnNext.Name = "btnNext";
			this.btnNext.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F12);
			this.btnNext.Size = new System.Drawing.Size(84, 23);
			this.btnNext.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnNext.TabIndex = 11;
			this.btnNext.Text = "Next (F12)";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// ofd
			// 
			this.ofd.Filter = "Docx Files|*.docx|Doc Files|*.doc|All Files|*.*";
			this.ofd.FileOk += new System.ComponentModel.CancelEventHandler(this.ofd_FileOk);
			// 
			// btnNextIns
			// 
			this.btnNextIns.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnNextIns.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnNextIns.Location = new System.Drawing.Point(353, 200);
			this.btnNextIns.Name = "btnNextIns";
			this.btnNextIns.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F4);
			this.btnNextIns.Size = new System.Drawing.Size(102, 20);
			this.btnNextIns.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnNextIns.TabIndex = 12;
			this.btnNextIns.Text = "Insert After (F4)";
			this.btnNextIns.Click += new System.EventHandler(this.btnNextIns_Click);
			// 
			// btnNextRpl
			// 
			this.btnNextRpl.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnNextRpl.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnNextRpl.Location = new System.Drawing.Point(353, 174);
			this.btnNextRpl.Name = "btnNextRpl";
			this.btnNextRpl.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F3);
			this.btnNextRpl.Size = new System.Drawing.Size(102, 20);
			this.btnNextRpl.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnNextRpl.TabIndex = 13;
			this.btnNextRpl.Text = "Replace After (F3)";
			this.btnNextRpl.Click += new System.EventHandler(this.btnNextRpl_Click);
			// 
			// frmImportWordContents
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(556, 226);
			this.Controls.Add(this.btnNextRpl);
			this.Controls.Add(this.btnNextIns);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.btnPage);
			this.Controls.Add(this.btnOpen);
			this.Controls.Add(this.txbWrdText);
			this.Controls.Add(this.txbLevel);
			this.Controls.Add(this.labelX3);
			this.Controls.Add(this.txvStyle);
			this.Controls.Add(this.labelX2);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.labelX1);
			this.Controls.Add(this.txbWordFile);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmImportWordContents";
			this.ShowIcon = false;
			this.Text = "Import Word Contents";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImportWordContents_FormClosing);
			this.ResumeLayout(false);

		}

		#endregion

		private DevComponents.DotNetBar.Controls.TextBoxX txbWordFile;
		private DevComponents.DotNetBar.LabelX labelX1;
		private DevComponents.DotNetBar.ButtonX btnBrowse;
		private DevComponents.DotNetBar.LabelX labelX2;
		private DevComponents.DotNetBar.Controls.TextBoxX txvStyle;
		private DevComponents.DotNetBar.Controls.TextBoxX txbLevel;
		private DevComponents.DotNetBar.LabelX labelX3;
		private DevComponents.DotNetBar.Controls.TextBoxX txbWrdText;
		private DevComponents.DotNetBar.ButtonX btnOpen;
		private DevComponents.DotNetBar.ButtonX btnPage;
		private DevComponents.DotNetBar.ButtonX btnPrev;
		private DevComponents.DotNetBar.ButtonX btnNext;
		private System.Windows.Forms.OpenFileDialog ofd;
		private DevComponents.DotNetBar.ButtonX btnNextIns;
		private DevComponents.DotNetBar.ButtonX btnNextRpl;
	}
}
