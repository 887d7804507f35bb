/*
 * Sums up an ItemAnnotations list as a count of its entries when shown as text, and inherits
 * ExpandableObjectConverter so the list can still be expanded.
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
	// ItemAnnotations.Converter
    internal class ItemAnnotationsConverter : ExpandableObjectConverter
    {
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemAnnotations)
			{
				// The text uses the entry count, so an empty list reads "0 Annotations".
				return ((ItemAnnotations)value).Items.Count.ToString() + " Annotations" ;
			}
			// Non-string targets and other values fall through to the base converter.
			return base.ConvertTo(context, culture, value, destType);
		}
    }
}
