using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region DocumentAuditInfoList Type Converter
	internal class DocumentAuditInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocumentAuditInfoList)
			{
				return ((DocumentAuditInfoList)value).Count.ToString() + " DocumentAudits";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
