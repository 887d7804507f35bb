using System;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.Data.SqlClient;
using log4net;
using WELDAZA.CSLA.Library;


#if WIN32
namespace WELDAZA.CSLA.Library
{
    internal class AssociationInfoListConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
          System.Globalization.CultureInfo culture,
          object value, Type destType)
        {
            if (destType == typeof(System.String) &&
              value is AssociationInfoList)
            {
                return ((AssociationInfoList)value).Items.Count.ToString() + " Associations";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}

#endif
