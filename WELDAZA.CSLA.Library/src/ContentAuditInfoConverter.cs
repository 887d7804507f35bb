using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region ContentAuditInfo Type Converter
	internal class ContentAuditInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ContentAuditInfo)
			{
				return ((ContentAuditInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
