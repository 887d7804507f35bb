using System;
using System.Globalization;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    internal class ContentPartsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, Object value, Type destType)
        {
            if (destType == typeof(string) && value is ContentParts)
            {
                // Return the number of parts as string.
                return ((ContentParts)value).Items.Count.ToString() + " Parts";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }

}
