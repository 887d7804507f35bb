using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Pdf Type Converter
	internal class PdfConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Pdf)
			{
				return ((Pdf)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
