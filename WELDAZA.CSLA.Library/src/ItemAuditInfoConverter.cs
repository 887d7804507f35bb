using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region ItemAuditInfo Type Converter
	internal class ItemAuditInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemAuditInfo)
			{
				return ((ItemAuditInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
