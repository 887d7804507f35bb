using System;
using System.ComponentModel;
using System.Globalization;

namespace WELDAZA.CSLA.Library
{
    internal class ContentRoUsageConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            Object value, Type destType)
        {
            if (destType == typeof(string) && value is ContentRoUsage)
            {
                // Return ToString() for type string
                return ((ContentRoUsage)value).ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
