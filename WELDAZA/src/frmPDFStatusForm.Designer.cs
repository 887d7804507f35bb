namespace WELDAZA
{
    partial class frmPDFStatusForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPDFStatusForm));
            this.lblStatus = new DevComponents.DotNetBar.LabelX();
            this.pb = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.tmrRun = new System.Windows.Forms.Timer(this.components);
            this.btnOpenFolder = new DevComponents.DotNetBar.ButtonX();
            this.btnOpenPDF = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblStatus.Location = new System.Drawing.Point(9, 17);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(2);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(228, 19);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Ready";
            // 
            // pb
            // 
            this.pb.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pb.Location = new System.Drawing.Point(9, 53);
            this.pb.Margin = new System.Windows.Forms.Padding(2);
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(541, 19);
            this.pb.TabIndex = 1;
            this.pb.TextVisible = true;
            // 
            // tmrRun
            // 
            this.tmrRun.Tick += new System.EventHandler(this.tmrRun_Tick);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOpenFolder.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOpenFolder.Location = new System.Drawing.Point(473, 23);
            this.btnOpenFolder.Margin = new System.Windows.Forms.Padding(2);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Size = new System.Drawing.Size(77, 19);
            this.btnOpenFolder.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOpenFolder.TabIndex = 2;
            this.btnOpenFolder.Text = "Open Folder";
            this.btnOpenFolder.Visible = false;
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // 
            // btnOpenPDF
            // 
            this.btnOpenPDF.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOpenPDF.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOpenPDF.Location = new System.Drawing.Point(394, 23);
            this.btnOpenPDF.Margin = new System.Windows.Forms.Padding(2);
            this.btnOpenPDF.Name = "btnOpenPDF";
            this.btnOpenPDF.Size = new System.Drawing.Size(75, 19);
            this.btnOpenPDF.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOpenPDF.TabIndex = 3;
            this.btnOpenPDF.Text = "Open PDF";
            this.btnOpenPDF.Visible = false;
            this.btnOpenPDF.Click += new System.EventHandler(this.btnOpenPDF_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(453, 21);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 19);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmPDFStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(559, 84);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOpenPDF);
            this.Controls.Add(this.btnOpenFolder);
            this.Controls.Add(this.pb);
            this.Controls.Add(this.lblStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPDFStatusForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmPDFStatusForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmPDFStatusForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX lblStatus;
        private DevComponents.DotNetBar.Controls.ProgressBarX pb;
        private System.Windows.Forms.Timer tmrRun;
        private DevComponents.DotNetBar.ButtonX btnOpenFolder;
        private DevComponents.DotNetBar.ButtonX btnOpenPDF;
        private DevComponents.DotNetBar.ButtonX btnCancel;
    }
}
