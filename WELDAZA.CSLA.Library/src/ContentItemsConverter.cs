using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
  #region ContentItems Type Converter
  /// <summary>
  /// Provides a human-readable string representation of a <see cref="ContentItems"/> object.
  /// </summary>
  class ContentItemsConverter : ExpandableObjectConverter
  {
    /// <summary>
    /// Converts the given value object to the specified type.
    /// </summary>
    /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="culture">A <see cref="System.Globalization.CultureInfo"></see>. If null is passed, the current culture is assumed.</param>
    /// <param name="value">The <see cref="System.Object"></see> to convert.</param>
    /// <param name="destType">The <see cref="System.Type"></see> to convert the value parameter to.</param>
    /// <returns>An <see cref="System.Object"></see> that represents the converted value.</returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      // Only conversion to string is customised. Every other target type goes to the base
      // converter.
      if (destType == typeof(string) && value is ContentItems)
      {
        // Shows the entry count, so a list of three entries displays as "3 Items". Expanding the
        // list shows one property per entry, taken from ContentItems.GetProperties.
        return ((ContentItems)value).Items.Count.ToString() + " Items";
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
  #endregion

  #region ContentPart Type Converter
  /// <summary>
  /// Provides a human-readable string representation of a <see cref="ContentPart"/> object.
  /// </summary>
  class ContentPartConverter : ExpandableObjectConverter
  {
    /// <summary>
    /// Converts the given value object to the specified type.
    /// </summary>
    /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="culture">A <see cref="System.Globalization.CultureInfo"></see>. If null is passed, the current culture is assumed.</param>
    /// <param name="value">The <see cref="System.Object"></see> to convert.</param>
    /// <param name="destType">The <see cref="System.Type"></see> to convert the value parameter to.</param>
    /// <returns>An <see cref="System.Object"></see> that represents the converted value.</returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      // This follows the same pattern as the other converters and delegates to ContentPart's own
      // ToString. Other conversions fall back to the expandable base, so the grid can still expand
      // the object.
      if (destType == typeof(string) && value is ContentPart)
      {
        return ((ContentPart)value).ToString();
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
  #endregion
}
