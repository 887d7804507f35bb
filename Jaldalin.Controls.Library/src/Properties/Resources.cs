using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jaldalin.Controls.Library.Properties
{
	/// <summary>
	/// The images the controls' designers take from the library's resources, drawn here since the
	/// library ships no resource file.
	/// </summary>
	internal static class Resources
	{
		/// <summary>A folder with an arrow pointing up (go to the parent).</summary>
		internal static Bitmap GoToParentFolderHS
		{
			get
			{
				Bitmap bmp = new Bitmap(16, 16);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.FillRectangle(Brushes.Goldenrod, 1, 6, 14, 9);
					g.FillRectangle(Brushes.Goldenrod, 1, 4, 6, 3);
					using (Pen pen = new Pen(Color.DarkGreen, 2))
					{
						g.DrawLine(pen, 8, 13, 8, 3);
						g.DrawLine(pen, 4, 7, 8, 3);
						g.DrawLine(pen, 12, 7, 8, 3);
					}
				}
				return bmp;
			}
		}
		private static Bitmap Letter(string text, Color color)
		{
			Bitmap bmp = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bmp))
			using (Font f = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Bold))
			using (Brush br = new SolidBrush(color))
				g.DrawString(text, f, br, 0, 2);
			return bmp;
		}
		internal static Bitmap Copy_Image { get { return Letter("Cp", Color.Navy); } }
		internal static Bitmap Cut_Image { get { return Letter("Ct", Color.DarkRed); } }
		internal static Bitmap HardSpace_Image { get { return Letter("HS", Color.Black); } }
		internal static Bitmap PasteSmall_Image { get { return Letter("Ps", Color.DarkGreen); } }
		internal static Bitmap Symbol_Image { get { return Letter("\u03A9", Color.Black); } }
	}
}
