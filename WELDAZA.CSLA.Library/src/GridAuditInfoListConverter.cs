using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region GridAuditInfoList Type Converter
	internal class GridAuditInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is GridAuditInfoList)
			{
				return ((GridAuditInfoList)value).Count.ToString() + " GridAudits";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
