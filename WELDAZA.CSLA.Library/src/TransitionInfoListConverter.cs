using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region TransitionInfoList Type Converter
	internal class TransitionInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is TransitionInfoList)
			{
				return ((TransitionInfoList)value).Count.ToString() + " Transitions";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
