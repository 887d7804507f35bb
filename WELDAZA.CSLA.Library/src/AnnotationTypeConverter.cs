using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region AnnotationType Type Converter
	internal class AnnotationTypeConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is AnnotationType)
			{
				return ((AnnotationType)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
