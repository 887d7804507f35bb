// Stand-in for the DescriptiveEnum library (EnumDescConverter), which no registry serves.
// Written from the project's callers: WELDAZA.CSLA.Library puts it as [TypeConverter] on its enums so that
// property grids and combo boxes show each value as the text of its [Description] (or its
// name when it has none) and turn that text back into the value; PrintMSWord calls
// GetEnumDescription to print the text of a value.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace DescriptiveEnum
{
    public class EnumDescConverter : EnumConverter
    {
        private readonly Type _EnumType;

        public EnumDescConverter(Type type) : base(type)
        {
            _EnumType = type;
        }

        /// <summary>
        /// The [Description] text of the value's field, or its name when the field has none
        /// (or the value is no single named member).
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null) return value.ToString();
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// The value of the enum whose description (or name) is the given text; null when none fits.
        /// </summary>
        private static object GetEnumValue(Type enumType, string description)
        {
            foreach (FieldInfo fi in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if ((attributes.Length > 0 && attributes[0].Description == description) || fi.Name == description)
                    return fi.GetValue(null);
            }
            return null;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum)
                return GetEnumDescription((Enum)value);
            if (destinationType == typeof(string) && value != null && Enum.IsDefined(_EnumType, value))
                return GetEnumDescription((Enum)Enum.ToObject(_EnumType, value));
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                object result = GetEnumValue(_EnumType, (string)value);
                if (result != null) return result;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
