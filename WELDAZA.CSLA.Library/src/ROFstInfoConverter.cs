/*
 * Provides property-grid support for ROFstInfo and ROFstInfoList. Two converters turn each type
 * into display text, and a per-index property descriptor lets a grid show each entry of the list.
 */
using System;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.ComponentModel;
using log4net;
using log4net.Config;

namespace WELDAZA.CSLA.Library
{
	#region ROFstInfoConverter
	internal class ROFstInfoConverter : System.ComponentModel.ExpandableObjectConverter 
	{ 
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (destType == typeof(string) && value is ROFstInfo) 
			{ 
				// Display text comes from ROFstInfo.ToString; any other conversion is passed to
				// the base converter.
				return ((ROFstInfo)value).ToString(); 
			} 
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion

	public class ROFstInfoListPropertyDescriptor : obvolorListPropertyDescriptor
	{
		private ROFstInfo Item
		{
			// This casts the base class's stored item to ROFstInfo.
			get { return (ROFstInfo)_Item; }
		}
	
		public ROFstInfoListPropertyDescriptor(ROFstInfoList collection, int index) : base(collection, index)
		{
		}
	}

	#region ROFstInfoListConverter
	internal class ROFstInfoListConverter : System.ComponentModel.ExpandableObjectConverter 
	{ 
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (destType == typeof(string) && value is ROFstInfoList) 
			{ 
				ROFstInfoList ro = (ROFstInfoList)value;
				// For example, 2 items display as "2 ROFsts".
				return ro.Items.Count.ToString() + " ROFsts"; 
			} 
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}
