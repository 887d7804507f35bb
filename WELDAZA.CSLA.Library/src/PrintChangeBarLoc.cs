/*
 * Where change bars print relative to the text, with values 0 to 3, each labelled by a Description
 * attribute for the descriptive converter.
 */
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [TypeConverter(typeof(DescriptiveEnum.EnumDescConverter))]
    public enum PrintChangeBarLoc:int
    {
        [Description("With Text")]
        WithText = 0x0,
        [Description("Outside Box")]
        OutsideBox = 0x1,
        [Description("AER on Left RNO on Right")]
        AERleftRNOright = 0x2,
        [Description("To the Left of the Text")]
        LeftOfText = 0x3
    };
}
