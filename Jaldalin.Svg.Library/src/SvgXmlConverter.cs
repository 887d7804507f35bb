using System;

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// Turns the values behind the XML surrogate properties (SvgMeasurement, SvgViewBox) into
	/// their attribute text and back: ToString one way, the type's string constructor the other.
	/// </summary>
	public static class SvgXmlConverter<T>
	{
		public static string GetString(T value)
		{
			return value.ToString();
		}
		public static T GetObject(string value)
		{
			return (T)Activator.CreateInstance(typeof(T), value);
		}
	}
}
