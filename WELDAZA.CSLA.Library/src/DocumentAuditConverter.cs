using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region DocumentAudit Type Converter
	internal class DocumentAuditConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocumentAudit)
			{
				return ((DocumentAudit)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
