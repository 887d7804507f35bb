using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region ContentInfoList Type Converter
	internal class ContentInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ContentInfoList)
			{
				return ((ContentInfoList)value).Count.ToString() + " Contents";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
