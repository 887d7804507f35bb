/*
 * Turns an ItemAnnotation into text with its own ToString, and inherits ExpandableObjectConverter
 * so a property grid can still expand the object into its properties.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using WELDAZA.CSLA.Library;
using System.ComponentModel;
using Jaldalin.Base.Library;
using System.Globalization;
using System.Windows.Forms;

namespace WELDAZA.CSLA.Library
{
	// ItemAnnotation.Converter
    internal class ItemAnnotationConverter : ExpandableObjectConverter
    {
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemAnnotation)
			{
				return ((ItemAnnotation)value).ToString();
			}
			// Any other target type or value goes to the default expandable conversion.
			return base.ConvertTo(context, culture, value, destType);
		}
    }
}
