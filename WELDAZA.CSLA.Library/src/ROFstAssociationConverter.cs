/*
 * Gives property grids and other TypeDescriptor users a string form for one association by handing
 * off to the object's own ToString.
 */
using System;
using Csla;
using Csla.Validation;
using Csla.Data;
using System.Data.SqlClient;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// TypeConverter For ROFstAssociation
  /// </summary>
  class ROFstAssociationConverter : System.ComponentModel.ExpandableObjectConverter
  {
    /// <summary>
    /// Convert ROFstAssociation To String
    /// </summary>
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      if (destType == typeof(string) && value is ROFstAssociation)
      {
        return ((ROFstAssociation)value).ToString();
      }
      // Any other target type or value goes to ExpandableObjectConverter, which lets a grid expand
      // the object's properties.
      return base.ConvertTo(context, culture, value, destType);
    }
  }
}
