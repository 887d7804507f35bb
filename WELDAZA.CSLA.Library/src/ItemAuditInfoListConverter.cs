using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region ItemAuditInfoList Type Converter
	internal class ItemAuditInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemAuditInfoList)
			{
				return ((ItemAuditInfoList)value).Count.ToString() + " ItemAudits";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
