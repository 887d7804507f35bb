/*
 * Pagination modes are numbered implicitly: Free is 0, Fixed is 1 and Auto is 2.
 */
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [TypeConverter(typeof(DescriptiveEnum.EnumDescConverter))]
    public enum PrintPagination:int
    {
        Free = 0,
        Fixed,
        [Description("Automatic")]
        Auto
    };
}
