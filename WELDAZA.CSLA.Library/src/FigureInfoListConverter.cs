using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region FigureInfoList Type Converter
	internal class FigureInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is FigureInfoList)
			{
				return ((FigureInfoList)value).Count.ToString() + " Figures";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
