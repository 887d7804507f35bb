using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region ItemPart Type Converter
	internal class ItemPartConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemPart)
			{
				return ((ItemPart)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
