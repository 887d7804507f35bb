using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region AnnotationAuditInfoList Type Converter
	internal class AnnotationAuditInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is AnnotationAuditInfoList)
			{
				return ((AnnotationAuditInfoList)value).Count.ToString() + " AnnotationAudits";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
