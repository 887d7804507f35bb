using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Part Type Converter
	internal class PartConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Part)
			{
				return ((Part)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
