using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region PartAuditInfo Type Converter
	internal class PartAuditInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is PartAuditInfo)
			{
				return ((PartAuditInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
