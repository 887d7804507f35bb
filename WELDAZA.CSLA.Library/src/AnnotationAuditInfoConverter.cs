using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region AnnotationAuditInfo Type Converter
	internal class AnnotationAuditInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is AnnotationAuditInfo)
			{
				return ((AnnotationAuditInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
