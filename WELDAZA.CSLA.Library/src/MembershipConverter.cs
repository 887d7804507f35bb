using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Membership Type Converter
	internal class MembershipConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Membership)
			{
				return ((Membership)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
