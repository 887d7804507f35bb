using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region SessionInfo Type Converter
	internal class SessionInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is SessionInfo)
			{
				return ((SessionInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
