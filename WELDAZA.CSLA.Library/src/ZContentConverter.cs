/*
 * Lets TypeDescriptor users such as property grids show a ZContent as an expandable node labelled
 * by its ToString; other conversions go to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace WELDAZA.CSLA.Library
{
    class ZContentConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(System.String) &&
                 value is ZContent)
            {
                ZContent s = (ZContent)value;

                return s.ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }

}
