using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region FolderInfo Type Converter
	internal class FolderInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is FolderInfo)
			{
				return ((FolderInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
