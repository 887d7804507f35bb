using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region ContentAudit Type Converter
	internal class ContentAuditConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ContentAudit)
			{
				return ((ContentAudit)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
