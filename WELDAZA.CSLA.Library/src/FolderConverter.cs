using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	#region Folder Type Converter
	internal class FolderConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Folder)
			{
				return ((Folder)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
