using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Lets property grids show an AssignmentInfo as one line of text while still expanding its
	/// properties.
	/// </summary>
	class AssignmentInfoConverter : System.ComponentModel.ExpandableObjectConverter 
	{ 
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{ 
			// if this is being converted to a string - call ToString on the string 
			if ( destType == typeof(string) && value is AssignmentInfo) 
			{ 
				// Any other value or target type falls through to the base converter below.
				return ((AssignmentInfo)value).ToString(); 
			} 
			else 
				return base.ConvertTo(context, culture, value, destType); 
		} 
	}
}
