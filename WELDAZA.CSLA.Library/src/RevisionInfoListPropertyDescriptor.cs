/*
 * Provides display helpers for revision info: a property descriptor that exposes one
 * RevisionInfoList entry by index through obvolorListPropertyDescriptor, with Item cast to
 * RevisionInfo, and a converter that turns a RevisionInfo into its ToString text.
 */
using System;

using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	public class RevisionInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		RevisionInfo Item { get { return (RevisionInfo)_Item; } }

		public RevisionInfoListPropertyDescriptor(RevisionInfoList collection, int index) :
			base (collection, index) 
		{}
	}

	class RevisionInfoConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is RevisionInfo)
			{
				return ((RevisionInfo)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
