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
	internal class AssociationConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context,
		  System.Globalization.CultureInfo culture,
		  object value, Type destType)
		{
			if (destType == typeof(System.String) &&
			  value is Association)
			{
				return ((Association)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
#endif
