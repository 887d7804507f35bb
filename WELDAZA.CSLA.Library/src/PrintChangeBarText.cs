/*
 * The kind of text printed with change bars, with values 0 to 4, ranging from date plus change ID
 * through none to user-defined custom text.
 */
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [TypeConverter(typeof(DescriptiveEnum.EnumDescConverter))]
    public enum PrintChangeBarText:int
    {
        [Description("Date and Change ID")]
        DateChgID = 0x0,
        [Description("Revision Number")]
        RevNum = 0x1,
        [Description("Change ID")]
        ChgID = 0x2,
        [Description("No Change Bar Text")]
        None = 0x3,
        [Description("Custom Change Bar Text")]
        UserDef = 0x4
    };
}
