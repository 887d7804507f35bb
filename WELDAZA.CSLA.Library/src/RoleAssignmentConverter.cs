/*
 * Gives RoleAssignment a property-grid converter: converting to string returns the object's
 * ToString text, and every other conversion goes to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using Jaldalin.Base.Library;
namespace WELDAZA.CSLA.Library
{
  internal class RoleAssignmentConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
    {
      if (destType == typeof(string) && value is RoleAssignment)
      {
        return ((RoleAssignment)value).ToString();
      }
      else
        return base.ConvertTo(context, culture, value, destType);
    }
  }
} 
