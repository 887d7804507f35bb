/*
 * Lets property grids and other TypeDescriptor-based views show a Detail as an expandable node,
 * with the Detail's own ToString text as its one-line summary.
 */
using System;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
    internal class DetailConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is Detail)
            {
                return ((Detail)value).ToString();
            }
            // Other target types, and values that are not a Detail, fall back to the standard
            // expandable-object conversion.
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
