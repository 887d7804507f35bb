/*
 * Watermark choices: None is 0, and the rest are numbered implicitly from 1 to 5, ending with
 * InformationOnly.
 */
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [TypeConverter(typeof(DescriptiveEnum.EnumDescConverter))]
    public enum PrintWatermark : int
    {
        None = 0,
        Reference,
        Draft,
        Master,
        Sample,
        [Description("Information Only")]
        InformationOnly
    };
}
