using System;

namespace Jaldalin.Print.Library
{
    [Flags]
    public enum TableScrunching:short
    {None=0x0,Phase1=0x01,Phase2=0x02,Phase3=0x04,Phase4=0x08,
    Phase5=0x10,Phase6=0x20,Phase7=0x40,Phase8=0x80,Phase9=0x100,
    Phase10=0x200,
    AllPhases = 1023,
    // The rules by name, as the main window's defaults give them, one phase each.
    CombineBullets=Phase1,CombineNumericColumns=Phase2,MergeCellImages=Phase3,RemoveBlankLines=Phase4,
    RemoveBlankRows=Phase5,RemoveCommonTextToTop=Phase6,RemoveSuperfluousColumns=Phase7,SetColumnsToTextWidth=Phase8}
}
