using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region DocumentInfoList Type Converter
	internal class DocumentInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is DocumentInfoList)
			{
				return ((DocumentInfoList)value).Count.ToString() + " Documents";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
