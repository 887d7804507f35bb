using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Figure Type Converter
	internal class FigureConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Figure)
			{
				return ((Figure)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
