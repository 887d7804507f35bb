/*
 * Shows a DocVersion as its ToString text when a designer converts it to string.
 * ExpandableObjectConverter still lets the designer expand its properties.
 */
namespace WELDAZA.CSLA.Library
{
  using System;

  /// <summary>
  /// Converter for DocVersion
  /// </summary>
  class DocVersionConverter : System.ComponentModel.ExpandableObjectConverter
  {
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                   System.Globalization.CultureInfo culture,
                   object value, Type destType)
    {
      // Null, non-DocVersion values and other target types fall through to the base conversion.
      if (destType == typeof(string) && value is DocVersion)
      {
        // Return the item's text
        DocVersion ti = (DocVersion)value;
        return ti.ToString();
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
}
