using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region GridAuditInfo Type Converter
	internal class GridAuditInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is GridAuditInfo)
			{
				return ((GridAuditInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
