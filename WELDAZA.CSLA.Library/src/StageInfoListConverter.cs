/*
 * Converts a StageInfoList to display text of its item count plus " Stages", so three items read
 * "3 Stages"; other conversions go to ExpandableObjectConverter, which keeps the list expandable.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace WELDAZA.CSLA.Library
{
    class StageInfoListConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is StageInfoList)
            {
                return ((StageInfoList)value).Items.Count.ToString() + " Stages";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
