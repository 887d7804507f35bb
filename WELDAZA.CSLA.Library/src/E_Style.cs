using System;

namespace WELDAZA.CSLA.Library
{
    [Flags]
    public enum E_Style : uint
    {
        /// <summary>
        /// Bits 0x1 to 0x20 are unused, so the first style is Underline at 0x40.
        /// </summary>
        None = 0x0,  // 0x0000
        /// <summary>
        ///  words are underscored
        /// </summary>
        Underline = 0x0040,
        /// <summary>
        /// Bolded words
        /// </summary>
        Bold = 0x0080,
        /// <summary>
        /// Landscape is a style bit, so page orientation can travel with the other style flags.
        /// </summary>
        Landscape = 0x0100,
        /// <summary>
        /// italicized text
        /// </summary>
        Italics = 0x0200,
        /// <summary>
        /// Boxed, BoxElement and the checkoff flags are layout bits that combine freely with the
        /// text styles.
        /// </summary>
        Boxed = 0x0400,
        BoxElement = 0x0800,
        TbCentered = 0x1000,
        RtCheckoff = 0x2000,
        LtCheckOff = 0x4000,
        BigScript = 0x8000,
        /// <summary>
        /// Values are stored as uint, so adding a bit past 0x80000000 would overflow the enum.
        /// </summary>
        HlTextHl = 0x10000, // For plantformat to be used in text; continued from prioritization
        RtCheckoffWithAsterisk = 0x20000,
        DbUnderline = 0x40000,
        ColDots = 0x80000,
        MmBold = 0x100000, //MassMail is bold
        RightJustify = 0x200000,
        Subscript = 0x400000,

        /// <summary>
        /// Superscript and Subscript are separate bits, so nothing in the enum stops both being set
        /// at once.
        /// </summary>
        Superscript = 0x800000,//current Eprocedure value is not defined for this, so new value now
        PageListItem = 0x1000000, //current Eprocedure value is not defined for this, so new value now
        PrintOnTopOfLine = 0x2000000,
        HorzCenter = 0x4000000,
        CircleString2 =  0x8000000,
        /// <summary>
        /// AlighWithUp1 takes bit 0x10000000 and must keep that value.
        /// </summary>
        AlighWithUp1 =0x10000000,
        AlignWSecNum = 0x20000000,
        /// <summary>
        /// Used to latch the first column width so merges will align.
        /// </summary>
        MatchColumnMode = 0x40000000,
        /// <summary>
        /// Keep high level box items together when the section change.
        /// KLUDGE.. this needed to not effect other high level box items.
        /// </summary>
        KeepRNOSubStyle = 0x80000000,
        Regular = 0,
        Italic = Italics,
        ScreenItalic = 0x1,
        ePortFixedSmall = 0x2
    }
}
