using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// A panel laid over a Word section shown in view mode: it lets the document show through and
	/// takes the clicks (its Text, drawn in its font and colour, tells the user why).
	/// </summary>
	public class TransparentPanel : Panel
	{
		public TransparentPanel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!string.IsNullOrEmpty(Text))
				using (Brush br = new SolidBrush(ForeColor))
					e.Graphics.DrawString(Text, Font, br, 10, 10);
		}
	}
}
