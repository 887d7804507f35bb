using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region DocVersionInfo Type Converter
	internal class DocVersionInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocVersionInfo)
			{
				return ((DocVersionInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
