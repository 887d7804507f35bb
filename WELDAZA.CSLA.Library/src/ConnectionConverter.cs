using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Connection Type Converter
	internal class ConnectionConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Connection)
			{
				return ((Connection)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
