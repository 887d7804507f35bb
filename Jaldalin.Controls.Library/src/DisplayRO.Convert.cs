using System;
using System.Text.RegularExpressions;

namespace Jaldalin.Controls.Library
{
	public partial class DisplayRO
	{
		/// <summary>
		/// Turns a number in Fortran format (1.5E+3, or the RO editor's 1.5.E+3) into scientific
		/// notation: the mantissa, "x10", and the exponent as a raised run (\up3 ... \up0 ).
		/// </summary>
		public static string ConvertFortranFormatToScienctificNotation(string str)
		{
			if (str == null) return null;
			return Regex.Replace(str, @"([0-9]+(\.[0-9]+)?)\.?[Ee]([+-]?[0-9]+)", @"$1x10\up3 $3\up0 ");
		}
	}
}
