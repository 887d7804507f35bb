/*
 * Lets property grids show a Check as one string taken from its ToString result, while every other
 * conversion goes to the default ExpandableObjectConverter handling.
 */
namespace WELDAZA.CSLA.Library
{
    using System;
    using System.Data.SqlClient;
    using Csla;

    internal class CheckConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // Only a Check converted to string is handled here; a null value fails the is test and
            // goes to the base class.
            if (destType == typeof(string) && value is Check)
            {
                // Cast the value to a Check type
                Check ci = (Check)value;

                return ci.ToString();
            }
            else
                // Allow the base class to convert
                return base.ConvertTo(context, culture, value, destType);
        }
    }
}
