using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{

  #region EntryAuditInfoConverter
  /// <summary>
  /// Text shown for one info object in a property grid; other conversions go to the base converter.
  /// </summary>
  class EntryAuditInfoConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      if (destType == typeof(string) && value is EntryAuditInfo)
      {
        return ((EntryAuditInfo)value).ToString();
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }

  #endregion

  #region EntryAuditInfoListPropertyDescriptor
  /// <summary>
  /// Property descriptor for an <see cref="EntryAuditInfo"/> item of an <see cref="EntryAuditInfoList"/>.
  /// </summary>
  public class EntryAuditInfoListPropertyDescriptor : obvolorListPropertyDescriptor
  {
    /// <summary>
    /// The base descriptor holds the item untyped, and this property returns it as an
    /// EntryAuditInfo.
    /// </summary>
    private EntryAuditInfo Item { get { return (EntryAuditInfo)_Item; } }
    /// <summary>
    /// Creates the descriptor for the item at the given index of the collection
    /// </summary>
    /// <param name="collection"></param>
    /// <param name="index"></param>
    public EntryAuditInfoListPropertyDescriptor(EntryAuditInfoList collection, int index) : base(collection, index)
    {
    }
  }
  #endregion

  #region EntryAuditInfoListConverter
  /// <summary>
  /// Summary description for EntryAuditInfoListConverter.
  /// </summary>
  class EntryAuditInfoListConverter : ExpandableObjectConverter
  {
    /// <summary>
    /// Expand Item node into EntryAuditInfoList Property Descriptor
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      // Shows the list as its count, for example "3 EntryAudits", in the collapsed grid row.
      if (destType == typeof(string) && value is EntryAuditInfoList)
      {
        return ((EntryAuditInfoList)value).Items.Count.ToString() + " EntryAudits";
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
  #endregion

  #region EntryInfoConverter
  /// <summary>
  /// Same behaviour for EntryInfo values: its text for string targets, the base converter
  /// otherwise.
  /// </summary>
  class EntryInfoConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      if (destType == typeof(string) && value is EntryInfo)
      {
        return ((EntryInfo)value).ToString();
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
  #endregion


}
