using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// The units a measurement carries. PX is the user unit of a drawing, one unit of the
	/// device at its DPI (a point on a PDF page, a pixel on a 96 DPI screen).
	/// </summary>
	public enum E_MeasurementUnits
	{
		PT,
		PX,
		Inch
	}
	/// <summary>
	/// A length as the SVG attributes hold it: "12PT", "0.5in", or a bare number in PX.
	/// </summary>
	public class SvgMeasurement
	{
		private static Regex _Parser = new Regex(@"^\s*([-+]?[0-9]*\.?[0-9]+(?:[eE][-+]?[0-9]+)?)\s*([a-zA-Z]*)\s*$");
		private float _Value = 0;
		private E_MeasurementUnits _Units = E_MeasurementUnits.PX;

		public SvgMeasurement()
		{
		}
		public SvgMeasurement(float value)
		{
			_Value = value;
		}
		public SvgMeasurement(float value, E_MeasurementUnits units)
		{
			_Value = value;
			_Units = units;
		}
		/// <summary>
		/// "PT" and "IN" (any case) name points and inches; no unit, "PX" or any other gives PX.
		/// </summary>
		public SvgMeasurement(string value)
		{
			Match match = _Parser.Match(value);
			_Value = float.Parse(match.Success ? match.Groups[1].Value : value, CultureInfo.InvariantCulture);
			switch (match.Groups[2].Value.ToUpper())
			{
				case "PT": _Units = E_MeasurementUnits.PT; break;
				case "IN": _Units = E_MeasurementUnits.Inch; break;
			}
		}
		public float Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
		public E_MeasurementUnits Units
		{
			get { return _Units; }
		}
		/// <summary>
		/// 72 points to the inch; a PX is one dot at the given DPI, so at 72 DPI it is a point.
		/// </summary>
		public float GetSizeInPoints(int dpi)
		{
			switch (_Units)
			{
				case E_MeasurementUnits.PT: return _Value;
				case E_MeasurementUnits.Inch: return _Value * 72;
				default: return _Value * 72 / dpi;
			}
		}
		public static float StringToPoints(string value)
		{
			return new SvgMeasurement(value).GetSizeInPoints(72);
		}
		/// <summary>
		/// Measurements in one unit keep it; mixed units are added in points.
		/// </summary>
		public static SvgMeasurement operator +(SvgMeasurement a, SvgMeasurement b)
		{
			if (a._Units == b._Units) return new SvgMeasurement(a._Value + b._Value, a._Units);
			return new SvgMeasurement(a.GetSizeInPoints(72) + b.GetSizeInPoints(72), E_MeasurementUnits.PT);
		}
		public static SvgMeasurement operator -(SvgMeasurement a, SvgMeasurement b)
		{
			return a + b * -1;
		}
		public static SvgMeasurement operator *(SvgMeasurement a, int factor)
		{
			return new SvgMeasurement(a._Value * factor, a._Units);
		}
		public static SvgMeasurement operator *(int factor, SvgMeasurement a)
		{
			return a * factor;
		}
		/// <summary>
		/// The attribute text: "12PT", "1.5IN", and PX as a bare number ("0" by default).
		/// </summary>
		public override string ToString()
		{
			return _Value.ToString(CultureInfo.InvariantCulture) + (_Units == E_MeasurementUnits.PT ? "PT" : _Units == E_MeasurementUnits.Inch ? "IN" : "");
		}
	}
}
