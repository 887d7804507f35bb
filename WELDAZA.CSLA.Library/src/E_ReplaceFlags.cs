using System;

namespace WELDAZA.CSLA.Library
{
    [Flags]
    public enum E_ReplaceFlags : uint
    {
        /// <summary>
        /// Bits 0x1 to 0x2000 choose which kinds of item a replace operation searches.
        /// </summary>
        High = 0x1,
        RNO = 0x2,
        Caution = 0x4,
        Note = 0x8,
        Table = 0x10,
        Substep = 0x20,
        Attach = 0x40,
        Bkgd = 0x80,
        DiffUnit = 0x100,
        TOC = 0x200,
        StatTree = 0x400,
        HLSSetpnt = 0x800,
       Trans = 0x1000,
       /// <summary>
       /// CaseInsens is the OR of CaseInsensFirst and CaseInsensAll. A test for CaseInsens must
       /// tell apart either bit from both.
       /// </summary>
       Setpoint = 0x2000,
      /// <summary>
      /// match case not matter --- first or all
      /// also need first or all. 
      /// </summary>
      CaseInsens = 0xC000,
      /// <summary>
      /// match case not matter --- first
      /// </summary>
      CaseInsensFirst = 0x4000,
      /// <summary>
      /// match case not matter --- all
      /// </summary>
      CaseInsensAll = 0x8000,
      /// <summary>
      /// Options from here up take the bits above the case-insensitive pair.
      /// </summary>
      Partials = 0x10000,
      Plackeep = 0x20000,
      InSecTitle = 0x40000, //Replace in Section Title
      BeforeTrans = 0x80000 //Replace in area before transition box

  }
}
