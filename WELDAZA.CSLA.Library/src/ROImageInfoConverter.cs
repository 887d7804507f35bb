/*
 * Type converters and a list property descriptor let designers show an ROImageInfo as its ToString
 * text, and an ROImageInfoList as a count that expands to one entry per item.
 */
using System;
using System.ComponentModel;
using Csla;
using System.Data.SqlClient;

namespace WELDAZA.CSLA.Library
{
    class ROImageInfoConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is ROImageInfo)
            {
                return ((ROImageInfo)value).ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }

    public class ROImageInfoListPropertyDescriptor : obvolorListPropertyDescriptor
    {
        private ROImageInfo Item
        {
            get { return (ROImageInfo)_Item; }
        }

        /// <summary>
        /// Passes the collection and index to the base descriptor; Item casts the base's _Item to
        /// ROImageInfo.
        /// </summary>
        public ROImageInfoListPropertyDescriptor(ROImageInfoList collection, int index) : base(collection, index) { }
    }

    class ROImageInfoListConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is ROImageInfoList)
            {
                // A list of four items shows as "4 ROImages".
                return ((ROImageInfoList)value).Items.Count.ToString() + " ROImages";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
