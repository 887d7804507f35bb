using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Image Type Converter
	internal class ImageConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Image)
			{
				return ((Image)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
