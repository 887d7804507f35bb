/*
 * Shows a DocumentPdf as its ToString text when converted to string. DocumentPdf names this
 * converter in its TypeConverter attribute, so designers can also expand its properties.
 */
namespace WELDAZA.CSLA.Library
{
  using System;
  using System.Drawing.Design;

  /// <summary>
  /// Converter for DocumentPdf
  /// </summary>
  class DocumentPdfConverter : System.ComponentModel.ExpandableObjectConverter
  {
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                   System.Globalization.CultureInfo culture,
                   object value, Type destType)
    {
      // Any other value or destination type goes to the base conversion.
      if (destType == typeof(string) && value is DocumentPdf)
      {
        // Return the item's text
        DocumentPdf ti = (DocumentPdf)value;
        return ti.ToString();
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
}
