/*
 * Converts a GroupMembership to its ToString text when a string is requested, as in a property
 * grid; every other case falls back to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace WELDAZA.CSLA.Library
{
    /// <exclude />
    internal class GroupMembershipConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if ((destType == typeof(string)) && (value is GroupMembership))
            {
                return ((GroupMembership)value).ToString();
            }
            else return base.ConvertTo(context, culture, value, destType);
        }
    }
}
