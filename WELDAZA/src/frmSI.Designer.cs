namespace WELDAZA
{
    partial class frmSI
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
            this.components = new System.ComponentModel.Container();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelSI = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fwdCMClipBoard = new System.Windows.Forms.ToolStripMenuItem();
            this.fwdCMCbCut = new System.Windows.Forms.ToolStripMenuItem();
            this.fwdCMCbCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.fwdCMCbPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(9, 180);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(56, 19);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(82, 180);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(56, 19);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelSI
            // 
            this.panelSI.AutoScroll = true;
            this.panelSI.Location = new System.Drawing.Point(9, 10);
            this.panelSI.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panelSI.Name = "panelSI";
            this.panelSI.Size = new System.Drawing.Size(262, 167);
            this.panelSI.TabIndex = 2;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fwdCMClipBoard});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 48);
            // 
            // fwdCMClipBoard
            // 
            this.fwdCMClipBoard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fwdCMCbCut,
            this.fwdCMCbCopy,
            this.fwdCMCbPaste});
            this.fwdCMClipBoard.Name = "fwdCMClipBoard";
            this.fwdCMClipBoard.Size = new System.Drawing.Size(152, 22);
            this.fwdCMClipBoard.Text = "Clip Board";
            // 
            // fwdCMCbCut
            // 
            this.fwdCMCbCut.Name = "fwdCMCbCut";
            this.fwdCMCbCut.Size = new System.Drawing.Size(152, 22);
            this.fwdCMCbCut.Text = "Cut";
            this.fwdCMCbCut.Click += new System.EventHandler(this.fwdCMCbCut_Click);
            // 
            // fwdCMCbCopy
            // 
            this.fwdCMCbCopy.Name = "fwdCMCbCopy";
            this.fwdCMCbCopy.Size = new System.Drawing.Size(152, 22);
            this.fwdCMCbCopy.Text = "Copy";
            this.fwdCMCbCopy.Click += new System.EventHandler(this.fwdCMCbCopy_Click);
            // 
            // fwdCMCbPaste
            // 
            this.fwdCMCbPaste.Name = "fwdCMCbPaste";
            this.fwdCMCbPaste.Size = new System.Drawing.Size(152, 22);
            this.fwdCMCbPaste.Text = "Paste";
            this.fwdCMCbPaste.Click += new System.EventHandler(this.fwdCMCbPaste_Click);
            // 
            // frmSI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(280, 209);
            this.Controls.Add(this.panelSI);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "frmSI";
            this.Text = "frmSI";
            this.TopMost = true;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelSI;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fwdCMClipBoard;
        private System.Windows.Forms.ToolStripMenuItem fwdCMCbCut;
        private System.Windows.Forms.ToolStripMenuItem fwdCMCbCopy;
        private System.Windows.Forms.ToolStripMenuItem fwdCMCbPaste;
    }
}
