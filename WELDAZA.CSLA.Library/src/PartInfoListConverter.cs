using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region PartInfoList Type Converter
	internal class PartInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is PartInfoList)
			{
				return ((PartInfoList)value).Count.ToString() + " Parts";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
