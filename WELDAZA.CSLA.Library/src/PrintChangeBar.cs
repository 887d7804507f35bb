/*
 * Change-bar printing choices, with SelectBeforePrinting as 0, so a zero-initialised setting means
 * none chosen yet; the others print without bars, with default bars, or with an overridden text
 * type.
 */
using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [TypeConverter(typeof(DescriptiveEnum.EnumDescConverter))]
    public enum PrintChangeBar : int
    {
        [Description("No Default, Select Before Printing")]
        SelectBeforePrinting = 0,
        [Description("Without Change Bars")]
        Without = 1,
        [Description("With Default Change Bars")]
        WithDefault = 2,
        [Description("Override Change Bar Text Type")]
        WithUserSpecified = 3
    };
}
