using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region StageInfo Type Converter
	internal class StageInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is StageInfo)
			{
				return ((StageInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
