/*
 * Gives designers a view of a DocumentPdfs collection. DocumentPdfs.GetProperties makes one
 * DocumentPdfsPropertyDescriptor for each index. DocumentPdfsConverter, which the collection's
 * TypeConverter attribute names, shows the whole collection as a count of its items.
 */
namespace WELDAZA.CSLA.Library
{
  using System;

  /// <summary>
  /// Class to support tooltips.
  /// </summary>
  public class DocumentPdfsPropertyDescriptor : obvolorListPropertyDescriptor
  {
      DocumentPdf Item
      {
          get { return (DocumentPdf)_Item; }
      }
    /// <summary>
                  /// Constructor
                  /// </summary>
    public DocumentPdfsPropertyDescriptor(DocumentPdfs collection, int index) : base(collection, index)
    {
    }
  }

  /// <summary>
  /// Converter for DocumentPdfs
  /// </summary>
  class DocumentPdfsConverter : System.ComponentModel.ExpandableObjectConverter
  {
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                   System.Globalization.CultureInfo culture,
                   object value, Type destType)
    {
      if (destType == typeof(string) && value is DocumentPdfs)
      {
        // Return number of items in collection
        DocumentPdfs tis = (DocumentPdfs)value;
        // Counts only the items still in the list, not those in DeletedList, so two items give "2
        // Pdfs" and an empty collection gives "0 Pdfs".
        return tis.Items.Count.ToString() + " Pdfs";
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
}
