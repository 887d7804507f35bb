using System;

namespace Jaldalin.Print.Library
{
    [Flags]
    public enum TableScrunching:short
    {None=0x0,Phase1=0x01,Phase2=0x02,Phase3=0x04,Phase4=0x08,
    Phase5=0x10,Phase6=0x20,Phase7=0x40,Phase8=0x80,Phase9=0x100,
    Phase10=0x200,
    AllPhases = 1023}
}
