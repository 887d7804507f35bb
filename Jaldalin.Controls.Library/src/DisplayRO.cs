using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Jaldalin.Controls.Library
{
	/// <summary>The panel of referenced objects (RO) of the main window.</summary>
	public partial class DisplayRO : UserControl
	{
		/// <summary>
		/// Whether value1 sorts after value2 in the RO trees: values that start with a number are
		/// compared by that number first (so "10 psig" follows "9 psig"), the rest by text.
		/// </summary>
		public static bool GreaterValue(string value1, string value2)
		{
			Match m1 = Regex.Match(value1 ?? "", @"^[-+]?[0-9]+(\.[0-9]+)?");
			Match m2 = Regex.Match(value2 ?? "", @"^[-+]?[0-9]+(\.[0-9]+)?");
			double d1, d2;
			if (m1.Success && m2.Success && double.TryParse(m1.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d1)
				&& double.TryParse(m2.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d2) && d1 != d2)
				return d1 > d2;
			return string.Compare(value1, value2, StringComparison.OrdinalIgnoreCase) > 0;
		}
	}
}
