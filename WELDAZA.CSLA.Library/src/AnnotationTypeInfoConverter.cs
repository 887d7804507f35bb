/*
 * Gives AnnotationTypeInfo its string form in designers by calling its ToString, and hands every
 * other conversion to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using WELDAZA.CSLA.Library;

namespace WELDAZA.CSLA.Library
{
	class AnnotationTypeInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (typeof(string)==destType && value is AnnotationTypeInfo)
			{
				return ((AnnotationTypeInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
