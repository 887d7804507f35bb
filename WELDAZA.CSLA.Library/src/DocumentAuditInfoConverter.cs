using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region DocumentAuditInfo Type Converter
	internal class DocumentAuditInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocumentAuditInfo)
			{
				return ((DocumentAuditInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
