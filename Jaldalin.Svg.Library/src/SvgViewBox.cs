using System;
using System.Globalization;

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// The viewBox attribute, "x y width height" in user units. A width or height of 0 means
	/// none: the drawing's units are then used as they stand.
	/// </summary>
	public class SvgViewBox
	{
		private float[] _Values = new float[4];

		public SvgViewBox(string viewBox)
		{
			string[] values = viewBox.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < 4; i++)
				_Values[i] = float.Parse(values[i], CultureInfo.InvariantCulture);
		}
		public float X { get { return _Values[0]; } }
		public float Y { get { return _Values[1]; } }
		public float Width { get { return _Values[2]; } }
		public float Height { get { return _Values[3]; } }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", X, Y, Width, Height);
		}
	}
}
