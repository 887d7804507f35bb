using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Revision Type Converter
	internal class RevisionConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Revision)
			{
				return ((Revision)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
