/*
 * Column-count choices whose numeric value equals the column count, with Default as 0, and
 * Description texts attached for the named converter.
 */
using System;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    [TypeConverter(typeof(DescriptiveEnum.EnumDescConverter))]
    public enum FormatColumns : int
    {
        /// <summary>
        /// Default has no Description attribute, unlike the four numbered column choices.
        /// </summary>
        Default = 0,
        [Description("Single Column")]
        OneColumn = 1,
        [Description("Dual Column")]
        TwoColumn = 2,
        [Description("Triple Column")]
        ThreeColumn = 3,
        [Description("Quad Column")]
        FourColumns = 4
    };
}
