using System;

namespace WELDAZA.CSLA.Library
{
  /// <summary>
  /// All is zero, so it matches no bit in a mask test and has to be compared for equality.
  /// </summary>
  [Flags]
    public enum E_ROValueType : uint
    {
      All = 0,
      Text = 0x01,
      Table = 0x02,
      Graph = 0x04,
      /// <summary>
      /// The note says an image also adds bit 4, so a stored image may carry Graph as well.
      /// </summary>
      Image = 0x08, // 2D or 3D - adds flag 4, so graphs won't be included
      Video = 0x10,
      Hologram = 0x20 // 3D only
  }
}
