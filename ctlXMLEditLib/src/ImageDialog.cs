using System;
using System.Drawing;
using System.Windows.Forms;

namespace ctlXMLEditLib
{
	/// <summary>
	/// Shows the graphics file of an image field.
	/// </summary>
	public class ImageDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pbImage;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public ImageDialog(string file)
		{
			InitializeComponent();
			// Read through a stream, so the file is not held open while the dialog shows.
			using (System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				pbImage.Image = new Bitmap(Image.FromStream(fs));
			this.Text = file;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (pbImage.Image != null)
					pbImage.Image.Dispose();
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
			this.pbImage = new System.Windows.Forms.PictureBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pbImage
			// 
			this.pbImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pbImage.Location = new System.Drawing.Point(8, 8);
			this.pbImage.Name = "pbImage";
			this.pbImage.Size = new System.Drawing.Size(576, 360);
			this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbImage.TabIndex = 0;
			this.pbImage.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(496, 376);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// ImageDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(592, 408);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOK,
																		  this.pbImage});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ImageDialog";
			this.Text = "View Image";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
