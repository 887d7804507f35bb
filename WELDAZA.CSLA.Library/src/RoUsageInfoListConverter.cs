using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region RoUsageInfoList Type Converter
	internal class RoUsageInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RoUsageInfoList)
			{
				return ((RoUsageInfoList)value).Count.ToString() + " RoUsages";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
