using System;
using System.ComponentModel;
using System.Globalization;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Used for converting a <see cref="ZTransition"/> to a string.
    /// </summary>
    class ZTransitionConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Converts the given value object to the specified destination type using the arguments.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
        /// <param name="value">The Object to convert.</param>
        /// <param name="destType">The Type to convert the value parameter to.</param>
        /// <returns>An Object that represents the converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context,
           CultureInfo culture, object value, Type destType)
        {
            // Only a ZTransition converted to string goes through its ToString.
            if (destType == typeof(string) && value is ZTransition)
            {
                return ((ZTransition)value).ToString();
            }
            // Other conversions keep ExpandableObjectConverter behavior, which lets a property
            // grid expand the object's properties.
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
