/*
 * Summarizes a whole DetailInfoList as a count of its entries, while its expandable children come
 * from the list's custom property descriptors.
 */
using System;

namespace WELDAZA.CSLA.Library
{
    internal class DetailInfoListConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // For example, a list whose Items holds 3 entries displays as "3 Details", and an
            // empty list displays as "0 Details".
            if (destType == typeof(string) && value is DetailInfoList)
            {
                // Shows the number of details in the list
                return ((DetailInfoList)value).Items.Count.ToString() + " Details";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
