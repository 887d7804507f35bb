using System;
using System.Windows.Forms;

namespace ctlXMLEditLib
{
	/// <summary>
	/// A large box for editing the text of a multi-line field; OK hands the text back in ZoomText.
	/// </summary>
	public class ZoomDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbZoom;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public ZoomDialog(string text)
		{
			InitializeComponent();
			tbZoom.Text = text;
		}

		public string ZoomText
		{
			get { return tbZoom.Text; }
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
			this.tbZoom = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbZoom
			// 
			this.tbZoom.AcceptsReturn = true;
			this.tbZoom.Location = new System.Drawing.Point(8, 8);
			this.tbZoom.Multiline = true;
			this.tbZoom.Name = "tbZoom";
			this.tbZoom.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbZoom.Size = new System.Drawing.Size(576, 360);
			this.tbZoom.TabIndex = 0;
			this.tbZoom.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(392, 376);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(496, 376);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// ZoomDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(592, 408);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.tbZoom});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ZoomDialog";
			this.Text = "Zoom";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
