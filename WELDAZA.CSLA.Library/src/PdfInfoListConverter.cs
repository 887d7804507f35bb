using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region PdfInfoList Type Converter
	internal class PdfInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is PdfInfoList)
			{
				return ((PdfInfoList)value).Count.ToString() + " Pdfs";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
