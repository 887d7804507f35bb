/*
 * Gives AnnotationTypeAnnotations a short string for designers: its child count followed by "
 * Annotations", so three children show "3 Annotations". Other conversions go to the base
 * converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using WELDAZA.CSLA.Library;

namespace WELDAZA.CSLA.Library
{
	class AnnotationTypeAnnotationsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (typeof(string) == destType && value is AnnotationTypeAnnotations)
			{
				return ((AnnotationTypeAnnotations)value).Items.Count.ToString() + " Annotations";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
