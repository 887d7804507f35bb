using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Stage Type Converter
	internal class StageConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Stage)
			{
				return ((Stage)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
