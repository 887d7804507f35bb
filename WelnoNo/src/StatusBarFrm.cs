/*
 * A fixed, always-on-top, centered window with no close controls that shows a message, a progress
 * bar and a percent label. Callers drive it through Value, Maximum, Step and StatusMessage, and
 * each set of Value rewrites the percent label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace WelnoNo
{
	public class StatusBarFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lblBar;
		private System.Windows.Forms.Label StatMsg;
		private System.ComponentModel.Container components = null;

		public StatusBarFrm()
		{
			InitializeComponent();
			this.Text = "Status";
		}

		public StatusBarFrm(string StatusBoxTitle)
		{
			InitializeComponent();
			this.Text = StatusBoxTitle;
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


		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblBar = new System.Windows.Forms.Label();
			this.StatMsg = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(29, 83);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(297, 27);
			this.progressBar1.TabIndex = 0;
			// 
			// lblBar
			// 
			this.lblBar.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBar.Location = new System.Drawing.Point(29, 136);
			this.lblBar.Name = "lblBar";
			this.lblBar.Size = new System.Drawing.Size(297, 16);
			this.lblBar.TabIndex = 1;
			this.lblBar.Text = "% Complete";
			this.lblBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// StatMsg
			// 
			this.StatMsg.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.StatMsg.Location = new System.Drawing.Point(29, 18);
			this.StatMsg.Name = "StatMsg";
			this.StatMsg.Size = new System.Drawing.Size(307, 56);
			this.StatMsg.TabIndex = 2;
			this.StatMsg.Text = "Progress Bar";
			this.StatMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// StatusBarFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(350, 171);
			this.ControlBox = false;
			this.Controls.Add(this.StatMsg);
			this.Controls.Add(this.lblBar);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StatusBarFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Status";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.StatusBarFrm_Load);
			this.ResumeLayout(false);

		}


		private void StatusBarFrm_Load(object sender, System.EventArgs e)
		{

		}


		public int Value
		{
			get
			{
				return(progressBar1.Value);
			}
			set
			{
				// Values above Maximum are clamped to it, so callers can overshoot without the
				// ProgressBar throwing an out-of-range error.
				if(value < progressBar1.Maximum)
					progressBar1.Value = value;
				else
					progressBar1.Value = progressBar1.Maximum;

				UpateLabel();
			}
		}

		public int Maximum
		{
			get
			{
				return(progressBar1.Maximum);
			}
			set
			{
				progressBar1.Maximum = value;
			}
		}
		public int Step
		{
			get
			{
				return(progressBar1.Step);
			}
			set
			{
				progressBar1.Step = value;
			}
		}
		public void PerformStep()
		{
			progressBar1.PerformStep();
		}
		
		
		/// <summary>
		/// Builds the label from Value and Maximum; for example, 37 of 120 gives 3700 / 120 =
		/// 30.83, which rounds to "31% Complete". Refresh then repaints the label at once instead
		/// of waiting for the next paint.
		/// </summary>
		private void UpateLabel()
		{
			lblBar.Text =  Math.Round(  (decimal) (progressBar1.Value * 100) / ( decimal) progressBar1.Maximum ).ToString();
			lblBar.Text += "% Complete";
			lblBar.Refresh();
		}


		public string StatusMessage
		{
			get
			{
				return(StatMsg.Text);
			}
			set
			{
				StatMsg.Text = value;
				// Repaints at once, so the new message shows before the form's next normal paint.
				StatMsg.Refresh();
			}
		}


		public string StatusBoxTitle
		{
			get
			{
				return(this.Text);
			}
			set
			{
				this.Text = value;
			}
		}



	}
}
