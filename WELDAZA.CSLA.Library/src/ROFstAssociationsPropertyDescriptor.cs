/*
 * Lets a property grid show an ROFstAssociations list as one expandable entry: the list's
 * GetProperties builds one of these descriptors per item index, and the converter below supplies
 * the collapsed summary text.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using Csla.Data;
using System.Data.SqlClient;

namespace WELDAZA.CSLA.Library
{
  #region ROFstAssociations Property Descriptor
  public class ROFstAssociationsPropertyDescriptor : obvolorListPropertyDescriptor
  {
    private ROFstAssociation Item { get { return (ROFstAssociation)_Item; } }

    /// <summary>
    /// Called from GetProperties' loop, so index runs from zero to Items.Count minus one.
    /// </summary>
    public ROFstAssociationsPropertyDescriptor(ROFstAssociations collection, int index)
      : base(collection, index)
    {
    }
  }
  #endregion

  /// <summary>
  /// TypeConverter For ROFstAssociations
  /// </summary>
  class ROFstAssociationsConverter : System.ComponentModel.ExpandableObjectConverter
  {
    /// <summary>
    /// Convert ROFstAssociations To String
    /// </summary>
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      // Items.Count counts only the live list, so a list holding three children reads "3
      // Associations".
      if (destType == typeof(string) && value is ROFstAssociations)
      {
        // Return Property category description
        return ((ROFstAssociations)value).Items.Count.ToString() + " Associations" ;
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }
}
