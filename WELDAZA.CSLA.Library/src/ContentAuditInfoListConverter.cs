using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region ContentAuditInfoList Type Converter
	internal class ContentAuditInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ContentAuditInfoList)
			{
				return ((ContentAuditInfoList)value).Count.ToString() + " ContentAudits";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
