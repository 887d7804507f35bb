/*
 * Codes passed to SetWidth that say how the other cells or columns adjust.
 */
namespace LBWordLibrary
{
  public enum LBWdRulerStyle : int
  {
    wdAdjustNone = 0,
    wdAdjustProportional = 1,
    wdAdjustFirstColumn = 2,
    wdAdjustSameWidth = 3
  }
}
