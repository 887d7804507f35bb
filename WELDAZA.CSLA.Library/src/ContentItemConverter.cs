using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
  #region ContentItem Type Converter
  /// <summary>
  /// Provides a human-readable string representation of a <see cref="ContentItem"/> object.
  /// </summary>
  class ContentItemConverter : ExpandableObjectConverter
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
      // Only conversion to string is customised, and it uses ContentItem.ToString. Other targets
      // fall back to the expandable converter, so a property grid can still open the object.
      if (destType == typeof(string) && value is ContentItem)
      {
        return ((ContentItem)value).ToString();
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
  #endregion
}
