/*
 * Gives RevisionInfoList a one-line display string, its item count followed by " Revisions" (for
 * example "4 Revisions"); every other conversion goes to ExpandableObjectConverter.
 */
using System;

using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	class RevisionInfoListConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RevisionInfoList)
			{
				return ((RevisionInfoList)value).Items.Count.ToString() + " Revisions";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
