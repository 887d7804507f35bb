using System.ComponentModel;
using System.Globalization;

namespace WELDAZA.CSLA.Library
{
	//<summary>
	//TypeConverter used to customize expansion and
	//display of properties at design time.
	//</summary>
	/// <exclude />
	internal class GroupInfoListConverter : ExpandableObjectConverter
    {
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destType)
        {
            if ((destType == typeof(string)) && (value is GroupInfoList))
            {
                // Shows the list in a property grid as its item count, e.g. twelve items display
                // as "12 Groups".
                return ((GroupInfoList)value).Items.Count.ToString() + " Groups";
            }
            else return base.ConvertTo(context, culture, value, destType);
		}
	}


}
