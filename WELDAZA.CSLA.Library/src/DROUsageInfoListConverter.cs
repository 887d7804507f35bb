using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region DROUsageInfoList Type Converter
	internal class DROUsageInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DROUsageInfoList)
			{
				return ((DROUsageInfoList)value).Count.ToString() + " DROUsages";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
